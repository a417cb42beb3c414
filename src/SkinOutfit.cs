/*
 * Applies one outfit item to a GameObject: moves it under a limb found by name, copies the stored
 * local transform, switches the limb's sprite renderers, and sets the object's sprite, color and
 * sorting order.
 */
using UnityEngine;

[System.Serializable]
public class SkinOutfit {
	public string skinName;
	public SkinItem[] items;
}

[System.Serializable]
public class SkinItemInstance{
	public GameObject gameObject;
	
	SkinItem skinItem;
	
	Transform t;
	Transform parentLimb;
	
	public void ApplySkin(SkinItem skin){
		skinItem = skin;
		t = gameObject.transform;
		parentLimb = GameObject.Find(skin.parentLimbName).transform;
		t.SetParent(parentLimb);
		
		// Set after SetParent, so these values are relative to the limb.
		t.localScale = skinItem.localScale;
		t.localRotation = skinItem.localRotation;
		t.localPosition = skinItem.localPosition;
		
		// Only renderers on the limb itself are switched; its children keep theirs.
		SpriteRenderer[] renderers = parentLimb.GetComponents<SpriteRenderer>();
		foreach (SpriteRenderer r in renderers){
			r.enabled = skinItem.showParentGraphics;
		}
		
		SpriteRenderer s = gameObject.GetComponent<SpriteRenderer>();
		s.sprite = skinItem.sprite;
		s.color = skinItem.color;
		s.sortingOrder = skinItem.sortingOrder;
	}

}
