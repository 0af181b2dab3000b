/*
 * During gameplay, the Player entering this trigger spawns a warning callout that destroys itself
 * after five seconds; in episode 1, level 1 it first removes one earlier tutorial callout.
 */
using UnityEngine;

public class EscapeWarning : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter(Collider collisionInfo){
				if (SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.GAMEPLAY) {
						if (collisionInfo.gameObject.tag == "Player") {
								if (UserPrefs.currentEpisode == 1 && UserPrefs.currentLevel == 1) {
										DestroyPreviousCallOut ();
								}
								GameObject callOut = (GameObject)Instantiate (Resources.Load ("EscapeWarningCallOut"));
								Destroy (callOut, 5f);
						
						}
				}
		}
	
	// Update is called once per frame
	void Update () {
	
	}

	void DestroyPreviousCallOut(){
		// Tags are checked in a fixed order and only the first callout found is removed, so each
		// warning clears at most one.
		if (GameObject.FindGameObjectWithTag ("JoyStickCallOut") != null) {
			Destroy (GameObject.FindGameObjectWithTag("JoyStickCallOut"));
		} else if (GameObject.FindGameObjectWithTag ("RadarCallOut") != null) {
			Destroy (GameObject.FindGameObjectWithTag("RadarCallOut"));
		} else if (GameObject.FindGameObjectWithTag ("RunCallOut") != null) {
			Destroy (GameObject.FindGameObjectWithTag("RunCallOut"));
		}
	}
}
