/// <summary>
/// A map part that is switched on and off while the level is played.
/// </summary>
public interface IMapElement
{
    bool IsUsed();
    void StartUse();
    void StopUse();
}
