namespace Common.GameManager
{
    /// <summary>
    /// The game scene that owns a screen.
    /// </summary>
    public interface IGameScene
    {
    }
}
