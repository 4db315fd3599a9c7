/// <summary>
/// The states a login server's status lists.
/// </summary>
public enum LoginServerState
{
    LS_STATUS_NEW = 1,
    LS_STATUS_HOT = 2,
    LS_STATUS_RECARITY = 3,
    LS_STATUS_NO_CENSOR = 4,
    LS_STATUS_NEISHEN = 5,
    LS_STATUS_MAINTAIN = 6,
    LS_STATUS_QAVISIBLE = 7,
    LS_STATUS_MAINTAINING = 8,
}
