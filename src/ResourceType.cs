/// <summary>
/// Resource group for sprite lookups; Login is its only value.
/// </summary>
public enum ResourceType
{
    Login,
}
