public class LocalVersion
{
    /// <summary>
    /// True in a developer build.
    /// </summary>
    public bool developer;
}
