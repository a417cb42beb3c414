/// <summary>
/// A contract for a map element that is started, stopped and asked whether it is in use.
/// </summary>
public interface IMapElement
{
    bool IsUsed();
    void StartUse();
    void StopUse();
}
