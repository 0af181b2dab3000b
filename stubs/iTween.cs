// Stand-in for the iTween asset's MoveTo: a real tween. Each call restarts it from where the object
// stands; the frames then move the object to "position" (a Transform or a Vector3) over "time"
// seconds and turn it to face "looktarget" over "looktime" seconds.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 from;
	Vector3 to;
	float time;
	Quaternion fromRotation;
	object lookTarget;
	float lookTime;
	float elapsed;

	public static void MoveTo (GameObject target, Hashtable args) {
		iTween tween = target.GetComponent<iTween> ();
		if (tween == null) {
			tween = target.AddComponent<iTween> ();
		}
		Transform place = args ["position"] as Transform;
		tween.from = target.transform.position;
		tween.to = place != null ? place.position : (Vector3)args ["position"];
		tween.time = System.Convert.ToSingle (args ["time"]);
		tween.fromRotation = target.transform.rotation;
		tween.lookTarget = args ["looktarget"];
		tween.lookTime = args.ContainsKey ("looktime") ? System.Convert.ToSingle (args ["looktime"]) : tween.time;
		tween.elapsed = 0f;
	}

	void Update () {
		elapsed += Time.deltaTime;
		transform.position = Vector3.Lerp (from, to, elapsed / time);
		if (lookTarget != null) {
			Quaternion look = Quaternion.LookRotation ((Vector3)lookTarget - transform.position);
			transform.rotation = Quaternion.Slerp (fromRotation, look, elapsed / lookTime);
		}
	}
}
