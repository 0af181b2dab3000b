/*
 * During gameplay, the Player entering this trigger makes the 'eat'-tagged object nearest the
 * Player turn and run away, then tells the Player the game has ended.
 */
using UnityEngine;

public class EscapeController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider collisionInfo){
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.GAMEPLAY) {
			if (collisionInfo.gameObject.tag == "Player") {
				
				findNearestPrey (). gameObject.SendMessage ("turnAndRunAway");
				GameObject.FindGameObjectWithTag ("Player").gameObject.SendMessage ("gameEnd");
			}
		}
	}

	GameObject findNearestPrey(){
		GameObject[] prey = GameObject.FindGameObjectsWithTag("eat");
		
		// At least one 'eat' object must exist because the first is read before the loop; the
		// Player is looked up again on every pass.
		float nearestValue = Vector3.Distance (prey [0].transform.position, GameObject.FindGameObjectWithTag ("Player").transform.position);
		float checkValue;
		int nearestIndex = 0;
		
		
		for (int i=1; i<prey.Length; i++) {
			checkValue = Vector3.Distance(prey[i].transform.position, GameObject.FindGameObjectWithTag("Player").transform.position);
			
			if(checkValue < nearestValue){
				nearestValue = checkValue;
				nearestIndex = i;
			}
		}
		return prey[nearestIndex];
	}
}
