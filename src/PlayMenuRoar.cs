/*
 * Answers a RoarSound message by switching GameManager to the APPLAUSEMENU sound state at most
 * once per window: PlayOnce latches, and Reset clears it 3.5 seconds later in gameplay or 4
 * seconds later outside it, where only MenuBrownLion responds.
 */
using UnityEngine;

public class PlayMenuRoar : MonoBehaviour {

	bool PlayOnce;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void RoarSound(){
		
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.GAMEPLAY){
			if(!PlayOnce){
				PlayOnce = true;
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.APPLAUSEMENU);
				Invoke("Reset",3.5f);
			}
		}
		else if(this.name.Equals("MenuBrownLion"))
		{
			if(!PlayOnce){
				PlayOnce = true;
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.APPLAUSEMENU);
				Invoke("Reset",4f);
			}
		}
	}
	void Reset(){
		PlayOnce = false;
	}
}
