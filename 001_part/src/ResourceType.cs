public enum ResourceType
{
    Login,
}
