/*
 * Moves the lion selection camera between three viewpoints with iTween. Start, MoveBack and
 * MoveNext store a tween table in ht, and LateUpdate hands it to iTween.MoveTo once. Each move
 * writes the chosen index to UserPrefs.currentVehicle and tells the store and menu panel to
 * refresh.
 */
using UnityEngine;
using System.Collections;

public class LionSelectionCamera : MonoBehaviour {

	public Transform[] lionPositions;
	public Transform[] positions;

	private int currentPosition;
	/// <summary>
	/// Created by the field initializer so Start can fill it before the first LateUpdate.
	/// </summary>
	Hashtable ht = new Hashtable();
	// Use this for initialization
	void Start () {
		currentPosition = UserPrefs.currentVehicle;
		ht.Add("time", 5);
		ht.Add("looktarget",  lionPositions[currentPosition].position);
		ht.Add("looktime", 4);
		ht.Add("position" , positions[currentPosition]);
	}
	
	// Update is called once per frame
	void Update () {
	
			
		
	}
	void LateUpdate(){
		// The tween starts once for each new table, after all Update calls.
		if(ht != null){
			iTween.MoveTo(gameObject , ht);
			ht = null;
		}
	}
	void MoveBack(){
		// Clamped at 0, so going back from the first lion rebuilds a tween to the same viewpoint.
		currentPosition--;
		if(currentPosition<0){
			currentPosition = 0;
		}
		ht = new Hashtable();
		ht.Add("time", 3);
		ht.Add("looktarget",  lionPositions[currentPosition].position);
		ht.Add("looktime", 2);
		ht.Add("position" , positions[currentPosition]);
		UserPrefs.currentVehicle = currentPosition;
		GameObject.FindGameObjectWithTag("Store").gameObject.SendMessage("buttonActivation");
		GameObject.FindGameObjectWithTag("vehicleMenuPanel").gameObject.SendMessage("UpDateAttributes");

	}

	void MoveNext(){
		currentPosition++;
		// Clamped at 2, the last of the three lions, so MoveNext from 2 stays at 2.
		if(currentPosition>=2){
			currentPosition = 2;
		}
		ht = new Hashtable();
		// Later moves use a 3-second tween and 2-second look, shorter than the 5 and 4 set in
		// Start.
		ht.Add("time", 3);
		ht.Add("looktarget",  lionPositions[currentPosition].position);
		ht.Add("looktime", 2);
		ht.Add("position" , positions[currentPosition]);
		UserPrefs.currentVehicle = currentPosition;
		GameObject.FindGameObjectWithTag("Store").gameObject.SendMessage("buttonActivation");
		GameObject.FindGameObjectWithTag("vehicleMenuPanel").gameObject.SendMessage("UpDateAttributes");
	}

}
