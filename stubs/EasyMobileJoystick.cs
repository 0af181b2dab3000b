// Stand-in for the EasyMobileJoystick store asset: the on-screen stick. The touch screen sets
// position (each axis -1..1); the host sets it as a finger would. While disabled it reports zero.
using UnityEngine;

public class EasyMobileJoystick : MonoBehaviour {
	Vector2 stick;

	public bool enableJoyStick = true;

	public Vector2 position {
		get { return enableJoyStick ? stick : Vector2.zero; }
		set { stick = value; }
	}
}
