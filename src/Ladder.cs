/*
 * Turns this trigger into a ladder for the player. Each physics step that the "Player"-tagged
 * collider stays inside, it sets the walker's climbing flag. On exit it clears the climbing state.
 * The player object is found in Start through the main camera's CameraControl.
 */
using UnityEngine;
public class Ladder : MonoBehaviour
{
	GameObject playerObj;
	InputControl InputComponent;
	[Tooltip("If false, climbing footstep sounds won't be played.")]
	public bool playClimbingAudio=true;

	void Start()
	{
		playerObj = Camera.main.transform.GetComponent<CameraControl>().playerObj;
		InputComponent = playerObj.GetComponent<InputControl>();
	}

	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			FPSRigidBodyWalker FPSWalkerComponent = playerObj.GetComponent<FPSRigidBodyWalker>();
			FPSWalkerComponent.climbing = true;
			if(playClimbingAudio==false)
				FPSWalkerComponent.noClimbingSfx = true;
			
			// When crouch is held and inputY is under 0.1 in either direction, crouchState is
			// cleared on every stay step.
			if(Mathf.Abs(FPSWalkerComponent.inputY)<0.1f && InputComponent.crouchHold)
				FPSWalkerComponent.crouchState = false;
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			FPSRigidBodyWalker FPSWalkerComponent = playerObj.GetComponent<FPSRigidBodyWalker>();
			FPSWalkerComponent.climbing = false;
			// Landing is timed a quarter second after leaving the ladder; for example, an exit at
			// 10.0 gives 10.25.
			FPSWalkerComponent.landStartTime = Time.time+0.25f;
			FPSWalkerComponent.jumpBtn = false;
			FPSWalkerComponent.noClimbingSfx = false;
		}
	}
}
