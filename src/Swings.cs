/*
 * Keeps rigidbody pieces kinematic until activated, and captures their transforms at Start so
 * LevelReset can freeze them and reapply that state.
 */
using UnityEngine;
using UnityEngine.Events;

public class Swings : MonoBehaviour {

	public Rigidbody[] swingsPieces;
	public UnityEvent onActivateEvent;

	[HideInInspector]
	public TransformInfo[] swingsPiecesInfo;


	void Start()
	{
		// Entries line up by index with swingsPieces, so LevelReset before Start would fail.
		swingsPiecesInfo = new TransformInfo[swingsPieces.Length];

		for(int i = 0; i < swingsPieces.Length; i++)
		{
			swingsPiecesInfo[i] = new TransformInfo(swingsPieces[i].transform);
		}
	}

	public void ActivateSwings(bool activate)
	{
		for(int i = 0; i < swingsPieces.Length; i++)
		{
			// Clearing isKinematic hands the pieces to physics; setting it freezes them.
			swingsPieces[i].isKinematic = !activate;
		}

		if(onActivateEvent != null)
			onActivateEvent.Invoke();
	}

	public void LevelReset()
	{
		for(int i = 0; i < swingsPieces.Length; i++)
		{
			swingsPieces[i].isKinematic = true;
			swingsPiecesInfo[i].Apply(swingsPieces[i].transform);
		}
	}

	public void ActivateCameraViewOnParkourLevel9()
	{
		// Holds the current target at camera size 20 for five seconds, with two-second
		// transitions.
		CameraFollow.instance.TempFollow(new TempFollowSettings()
		{
			target = CameraFollow.instance.target,
			delayBeforeFollow = 0,
			inTransitionTime = 2,
			outTransitionTime = 2,
			followTime = 5,
			targetCamSize = 20,
			offset = CameraFollow.instance.followOffset
		});
	}


}
