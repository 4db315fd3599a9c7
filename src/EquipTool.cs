/// <summary>
/// Builds login UI resource paths, so "X" becomes "UI/Login/X".
/// </summary>
public static class EquipTool
{
    public static string MakeLoginPanelPath(string name)
    {
        return "UI/Login/" + name;
    }
}
