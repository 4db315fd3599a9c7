public enum MsgPriority
{
    Low,
}
