using UnityEngine;

public class DestroyCallOuts : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Only the button named "OK" reacts; the accelerometer factor decides which tutorial callout
	/// is removed.
	/// </summary>
	void OnClick(){
		Debug.Log (this);
		if(name.Equals("OK")){
		if (UserPrefs.accelerometerFactor == 2) {
			Destroy (GameObject.FindGameObjectWithTag ("JumpCallOut"));
		}else{
			Destroy (GameObject.FindGameObjectWithTag ("WhipCallOut"));
		}
		}
	}
}
