/*
 * Base for Unity components that show one named float property and can hide or reveal it.
 */
using UnityEngine;

[System.Serializable]
public abstract class OutfitPropertyDisplayer : MonoBehaviour
{
    public abstract string PropertyName();
    public abstract void ShowProperty (bool show);
    public abstract void SetPropertyValue (float value);
}
