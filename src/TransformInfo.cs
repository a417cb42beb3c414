/*
 * Copies a transform's local position, rotation and scale when constructed; Apply writes the same
 * three values back to any transform and leaves its parent untouched.
 */
using UnityEngine;

[System.Serializable]
public class TransformInfo
{
    public Vector3 localPosition;
    public Quaternion localRotation;
    public Vector3 localScale;

    public TransformInfo(Transform _transform)
    {
        localPosition = _transform.localPosition;
        localRotation = _transform.localRotation;
        localScale = _transform.localScale;
    }

    public void Apply(Transform _transform)
    {
        _transform.localPosition = localPosition;
        _transform.localRotation = localRotation;
        _transform.localScale = localScale;
    }
}
