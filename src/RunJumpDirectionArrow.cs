/*
 * Shows, hides, moves and rotates a separate arrow transform, aiming it along a direction the
 * caller supplies.
 */
using UnityEngine;

public class RunJumpDirectionArrow : MonoBehaviour {

	public Transform  arrowObject;

	public void ActivateArrow(bool activate) 
	{
		if(activate)
			arrowObject.gameObject.SetActive(true);
		else
			arrowObject.gameObject.SetActive(false);
	}

	public void SetArrowPosition(Vector3 position)
	{
		arrowObject.position = position;
	}

	public void SetArrowDirection(Vector3 direction)
	{
		// Maps world right onto direction, so (0,1,0) turns the arrow 90 degrees about Z.
		arrowObject.rotation = Quaternion.FromToRotation(Vector3.right, direction);
	}



}
