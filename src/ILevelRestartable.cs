/// <summary>
/// A single-method contract for objects that are told of a level restart.
/// </summary>
public interface ILevelRestartable
{
    void OnLevelRestart();
}
