namespace Locale
{
    /// <summary>
    /// Ids of the text table. Ids without a name here are cast from their numbers.
    /// </summary>
    public enum TextDef
    {
        Login_ServerSelectPanel_LoginBtn = 100001,
        Login_ServerSelectPanel_BackBtn = 100002,
        Login_ServerSelect_ChooseOk = 100003,
        Login_ServerSelect_ExtraClosedHint = 100004,
        Login_ServerSelect_Closed = 100005,
        Login_ServerSelect_GroupRangeStr = 100006,
        Common_Confirm = 100007,
        Common_Cancel = 100008,
    }
}
