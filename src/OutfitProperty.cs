/*
 * Defines an abstract named, typed property, plus a float version whose name and value are set
 * once by the constructor and kept in protected fields.
 */
using UnityEngine;

[System.Serializable]
public class OutfitSerializableFloatProperty : OutfitProperty<float>
{
    /// <summary>
    /// SerializeField makes Unity serialize these non-public fields with the owning object.
    /// </summary>
    [SerializeField]
    protected string name;
    [SerializeField]
    protected float value;

    public OutfitSerializableFloatProperty(string _name, float _value)
    {
        this.name = _name;
        this.value = _value;
    }

    public override float GetValue()
    {
        return value;
    }

    public override string GetPropertyName()
    {
        return name;
    }
}

public abstract class OutfitProperty<T>
{
    /// <summary>Return the current property's value.</summary>
    public abstract T GetValue();

    /// <summary>Returns the name of the property.</summary>
    public abstract string GetPropertyName();
}
