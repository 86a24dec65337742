// Stand-in for the third-party FPS character kit that the level scripts use (no registry serves
// it): only the members they call.
using UnityEngine;

public class CameraControl : MonoBehaviour
{
	public GameObject playerObj;
}

public class InputControl : MonoBehaviour
{
	public bool crouchHold;
}

public class FPSRigidBodyWalker : MonoBehaviour
{
	public bool climbing;
	public bool noClimbingSfx;
	public bool crouchState;
	public bool jumpBtn;
	public float inputY;
	public float landStartTime;
}

public class FPSPlayer : MonoBehaviour
{
	public float hitPoints = 100;

	public void ApplyDamage(float damage, Transform attacker, bool isMeleeDamage)
	{
		hitPoints -= damage;
	}
}

public class SmoothMouseLook : MonoBehaviour
{
	public Quaternion originalRotation;
}

public class AI : MonoBehaviour
{
	public GameObject waypointGroup;
}
