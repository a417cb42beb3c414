/// <summary>
/// A map part that goes back to its starting state when the level restarts.
/// </summary>
public interface ILevelRestartable
{
    void OnLevelRestart();
}
