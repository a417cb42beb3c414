using UnityEngine;

[System.Serializable]
public class SkinItem {
	public string parentLimbName; // ex. bone_1
	public bool showParentGraphics; // tell sprite renderer to disable?
	
	/// <summary>
	/// Applied after reparenting, so these are relative to the named limb.
	/// </summary>
	public Vector3 localPosition;
	public Quaternion localRotation;
	public Vector3 localScale;
	
	public Sprite sprite;
	public Color color;
	public int sortingOrder;
	
}
