/// <summary>
/// A serializable class with no fields, properties or methods.
/// </summary>
[System.Serializable]
public class OutfitItemData
{
}
