/// <summary>
/// Message box priority; Low is its only value.
/// </summary>
public enum MsgPriority
{
    Low,
}
