/*
 * Passes damage dealt to this collider on to the player's FPSPlayer, which is looked up once in
 * Start.
 */
using UnityEngine;

public class LeanColliderDamage : MonoBehaviour 
{
	FPSPlayer FPSPlayerComponent;
	void Start () 
	{
		FPSPlayerComponent = Camera.main.transform.GetComponent<CameraControl>().playerObj.GetComponent<FPSPlayer>();
	}
	public void ApplyDamage(float damage)
	{
		FPSPlayerComponent.ApplyDamage(damage, null, false);
	}
}
