using UnityEngine;

public static class PanelTool
{
    /// <summary>
    /// Hides the UI mask root, if one is shown.
    /// </summary>
    public static void UN_MaskPanel()
    {
        GameObject mask = GameObject.Find("UIMask");
        if (mask != null)
        {
            mask.SetActive(false);
        }
    }
}
