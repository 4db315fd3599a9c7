public static class ServerStrings
{
    /// <summary>
    /// Turns the two characters "\n" that a server sends into line breaks.
    /// </summary>
    public static string ParseNotice(string text)
    {
        return text.Replace("\\n", "\n");
    }
}
