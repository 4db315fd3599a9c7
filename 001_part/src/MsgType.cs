public enum MsgType
{
    SystemMsg,
}
