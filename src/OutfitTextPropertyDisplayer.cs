/*
 * Shows a float property through a UI Text and an icon Image, switching both on or off together.
 */
using UnityEngine;
using UnityEngine.UI;

public class OutfitTextPropertyDisplayer : OutfitPropertyDisplayer
{
    /// <summary>The name of the property.</summary>
    public string propertyName;

    public Text propertyValueText;
    public Image propertyIcon;

    public override string PropertyName()
    {
        return propertyName;
    }

    public override void ShowProperty (bool show)
    {
        propertyValueText.enabled = show;
        propertyIcon.enabled = show;
    }

    public override void SetPropertyValue(float value)
    {
        // "F2" gives two decimals using the current culture, e.g. 3.14159 becomes "3.14".
        propertyValueText.text = value.ToString("F2");
    }
}
