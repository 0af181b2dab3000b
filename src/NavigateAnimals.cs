/*
 * Drives an animal along a looped waypoint path while the Player is near and kills it on the first
 * Player collision. Update switches Animator flags between run and idle and calls MoveToWaypoint,
 * which pushes the rigidbody toward the current child of wayPoint. OnCollisionEnter latches
 * chkAttack, notifies the Player, sets the death flag and schedules kill.
 */
using UnityEngine;
using System.Collections.Generic;

public class NavigateAnimals : MonoBehaviour {

	/// <summary>
	/// Once true, Update stops changing Animator flags, so the death state set on collision is
	/// kept.
	/// </summary>
	bool chkAttack;
	// Use this for initialization
	void Start () {
		chkAttack=false;
		CopyTransformPoints (wayPoint);
		currentWaypoint = 0;
	}
	
	// Update is called once per frame
	void Update () {

				if (GetComponentInChildren<Animator> ()) {
			
			
						// Runs only during gameplay within 20 units of the Player;
						// calculateDistance returns 0 when there is no Player, which also counts
						// as in range.
						if (SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.GAMEPLAY && calculateDistance () < 20f && !chkAttack) {
								if (!GetComponent<Animator> ().GetBool ("IsRun") && !chkAttack) {
										GetComponent<Animator> ().SetBool ("IsRun", true);
										GetComponent<Animator> ().SetBool ("IsIdle", false);
										GetComponent<Animator> ().SetBool ("IsDeath", false);
								}
				
								MoveToWaypoint ();
						} else if (!chkAttack) {
								GetComponent<Animator> ().SetBool ("IsIdle", true);
								GetComponent<Animator> ().SetBool ("IsRun", false);
								GetComponent<Animator> ().SetBool ("IsDeath", false);
						}

				}
	}

	float calculateDistance(){
		float distance = 0f;
		if (GameObject.FindGameObjectWithTag ("Player") != null) {
			distance = Vector3.Distance (GameObject.FindGameObjectWithTag ("Player").transform.position, transform.position);
				}
				return distance;
		}

	public GameObject wayPoint;
	int currentWaypoint;
	float distance;
	List<Transform> transformArray = new List<Transform>();

	void CopyTransformPoints(GameObject obj){
		
		// GetComponentsInChildren includes the root itself, so wayPoint is skipped and only its
		// descendants, in hierarchy order, form the path; with none, indexing at 0 throws.
		Transform[] pathTransforms = obj.GetComponentsInChildren<Transform>();
		
		for (int i = 0; i < pathTransforms.Length; i++) {
			if(pathTransforms[i].transform != wayPoint.transform){
				transformArray.Add(pathTransforms[i].transform);
			}
		}
	}


	 void MoveToWaypoint(){
		Debug.LogError ("I am moving now");
		Transform target = transformArray [currentWaypoint];
		
		Vector3 targetPoint = transform.InverseTransformPoint(new Vector3(target.position.x, transform.position.y, target.position.z));
		
		// Apply a torque in the desired direction.
		rigidbody.AddRelativeForce( Vector3.forward * 300);
		// targetPoint.x / magnitude is the sideways share of the direction to the target, from -1
		// to 1; a target 3 units right and 4 ahead gives 0.6 and a yaw change of 72.
		rigidbody.AddTorque(0, (targetPoint.x / targetPoint.magnitude) * 120f, 0, ForceMode.VelocityChange);
		transform.LookAt(transformArray[currentWaypoint].transform);
		distance = Vector3.Distance(transformArray[currentWaypoint].transform.position, transform.position);
		
		// Within 5 units the next waypoint becomes the target, wrapping to the first after the
		// last.
		if (distance < 5f ) {
			currentWaypoint++;
			if (currentWaypoint == transformArray.Count) {
				currentWaypoint = 0;
			}
			
		}
		
	}

	
	void OnCollisionEnter(Collision collision) {

				if (collision.gameObject.tag == "Player" && !chkAttack) {
						chkAttack = true;
						Debug.LogError ("Deer Dead now");
			if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY){
				Resources.UnloadUnusedAssets();
						GameObject.FindGameObjectWithTag("Player").gameObject.SendMessage("Attack");
			}
			
						if (!GetComponent<Animator> ().GetBool ("IsDeath")) {
								GetComponent<Animator> ().SetBool ("IsRun", false);
								GetComponent<Animator> ().SetBool ("IsIdle", false);
								GetComponent<Animator> ().SetBool ("IsDeath", true);
						}
			
						// kill spawns the blood effects half a second after the hit and removes
						// the animal 3.5 seconds later.
						Invoke ("kill", 0.5f);
				}
		}
	
	void kill(){
				Quaternion rotationBlob = Quaternion.Euler(0, 0, 0);
				//create splash
				Instantiate (Resources.Load ("Blood Splash"),
			     new Vector3 (gameObject.transform.position.x,
			              gameObject.transform.position.y + 0.1f,
			              gameObject.transform.position.z),
			             rotationBlob);
				//create crash
				Instantiate (Resources.Load ("BloodCrush"),
			     gameObject.transform.position,
			     gameObject.transform.rotation);
				Destroy (gameObject, 3.5f);
		}
}
