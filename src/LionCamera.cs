using UnityEngine;

/// <summary>
/// The main camera's end view: SetLionCamera hangs the camera on the EmptyBody pivot, facing the
/// lion, so it circles the lion as Wheels4Control turns the pivot.
/// </summary>
public class LionCamera : MonoBehaviour {

	void SetLionCamera(){
		transform.parent = GameObject.Find("EmptyBody").transform;
		transform.localPosition = new Vector3(0, 3, -8);
		transform.LookAt(GameObject.FindGameObjectWithTag("Player").transform);
	}
}
