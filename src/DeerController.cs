/*
 * Moves a prey animal by hand once its navigation agent is stopped. runForward or turnAndRunAway
 * picks a direction and sets Animator flags, and Update then translates the body along its local z
 * axis at 17 units per second while the matching flag is set. Death stops both runs, and
 * SetDeathPosition, invoked after it, spawns a blood effect and sets the target that Update lerps
 * the body toward. The escape lookups find the tagged object nearest the Player.
 */
using UnityEngine;

public class DeerController : MonoBehaviour {

	bool isReverseRun;
	bool isForwardRun;
	bool isDeath;
	Vector3 requiredPosition;

	// Use this for initialization
	void Start () {
		isReverseRun = false;
		isForwardRun = false;
		isDeath = false;
		requiredPosition = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
		// Reverse running waits for the Animator's isRun flag, which runAway sets one second after
		// turnAndRunAway, so the turn plays before the body moves backward.
		if (isReverseRun && gameObject.GetComponent<Animator> ().GetBool ("isRun") && !gameObject.GetComponent<Animator> ().GetBool ("isDeath")) {
			gameObject.transform.Translate (0f, 0f, -(Time.deltaTime * 17f));
		} else if (isForwardRun && GetComponent<Animator> ().GetBool ("isForwardRun") && !gameObject.GetComponent<Animator> ().GetBool ("isDeath")) {
			gameObject.transform.Translate (0f, 0f, Time.deltaTime * 17f);
		}

		if (isDeath) {
			// Lerp clamps its factor to 1, so at 60 frames per second 100 × 0.0167 ≈ 1.67 puts the
			// body straight onto requiredPosition each frame.
			gameObject.transform.position = Vector3.Lerp (transform.position, requiredPosition, 100f * Time.deltaTime);
		}
	}

	void runForward(){
		// Disabling the nearest escape and warning colliders keeps their triggers from firing
		// again during this run.
		findNearestEscape ().gameObject.GetComponent<SphereCollider> ().enabled = false;
		findNearestEscapeWarn ().gameObject.GetComponent<SphereCollider> ().enabled = false;
		StopNavMesh ();
		isForwardRun = true;
		isReverseRun = false;
		gameObject.GetComponent<Animator> ().SetBool ("isWalk", false);
		gameObject.GetComponent<Animator> ().SetBool ("isForwardRun", true);
	}

	void turnAndRunAway(){
		findNearestEscape ().gameObject.GetComponent<SphereCollider> ().enabled = false;
		StopNavMesh ();
		isForwardRun = false;
		isReverseRun = true;
		gameObject.GetComponent<Animator> ().SetBool ("isWalk", false);
		gameObject.GetComponent<Animator> ().SetBool ("isTurn", true);
		Invoke ("runAway", 1f);
	}

	void StopNavMesh(){
		if (gameObject.GetComponent<NavMeshAgent> ()) {
			Debug.LogError ("Stopping NavMesh");
			gameObject.GetComponent<NavMeshAgent> ().Stop ();
			gameObject.GetComponent<NavMeshAgent> ().enabled = false;
		}
	}

	void runAway(){
		gameObject.GetComponent<Animator> ().SetBool ("isRun", true);
	}

	void Death(){
		isForwardRun = false;
		isReverseRun = false;
		gameObject.GetComponent<Animator> ().SetBool ("isIdle", false);
		gameObject.GetComponent<Animator> ().SetBool ("isDeath", true);
		Invoke ("SetDeathPosition", 0f);
	}

	void SetDeathPosition(){
		Instantiate (Resources.Load ("Blood Splash2"),
		             new Vector3 (transform.position.x - 2f,
		             transform.position.y + 0.3f,
		             transform.position.z),
		             Quaternion.identity);
		// An object's own position in its local space is its origin, so each case offsets the body
		// along its own axes; names not listed leave requiredPosition at Vector3.zero from Start.
		Vector3 localPosition = transform.InverseTransformPoint (gameObject.transform.position);
		switch (gameObject.name) {
		case "Deer":
			requiredPosition = transform.TransformPoint (localPosition.x + 0.04f, localPosition.y + 0.025f, localPosition.z - 0.08f);
			break;
		case "Zebra":
			Debug.LogError ("Zebra Death");
			requiredPosition = transform.TransformPoint (localPosition.x + 2f, localPosition.y - 0.1f, localPosition.z - 0.55f);
			break;
		case "Bufallo":
			requiredPosition = transform.TransformPoint (localPosition.x + 1.3f, localPosition.y - 0.05f, localPosition.z - 0.06f);
			break;
		}
		isDeath = true;
		// Clears any invoke still pending on this behaviour, such as runAway.
		CancelInvoke ();
	}

	GameObject findNearestEscape(){
		return findNearestWithTag ("escape");
	}

	GameObject findNearestEscapeWarn(){
		return findNearestWithTag ("escapewarning");
	}

	GameObject findNearestWithTag(string tagName){
		GameObject[] candidates = GameObject.FindGameObjectsWithTag (tagName);
		Vector3 playerPosition = GameObject.FindGameObjectWithTag ("Player").transform.position;
		// At least one object must carry the tag, since the first candidate is read before the
		// loop; on equal distances the lower index is kept.
		float nearestValue = Vector3.Distance (candidates [0].transform.position, playerPosition);
		int nearestIndex = 0;

		for (int i = 1; i < candidates.Length; i++) {
			float checkValue = Vector3.Distance (candidates [i].transform.position, playerPosition);
			if (checkValue < nearestValue) {
				nearestValue = checkValue;
				nearestIndex = i;
			}
		}
		return candidates [nearestIndex];
	}
}
