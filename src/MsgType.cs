/// <summary>
/// Message box type; SystemMsg is its only value.
/// </summary>
public enum MsgType
{
    SystemMsg,
}
