/*
 * Fills the lion menu's name, speed and cost labels and the unlocked checkbox for the lion at
 * UserPrefs.currentVehicle, and schedules a roar on that lion's menu model; UpDateAttributes runs
 * from Start and from every Update.
 */
using UnityEngine;

public class LionAttributes : MonoBehaviour {

	public GameObject lionNameLabel ;
	public GameObject lionCostLabel ;
	public GameObject lionSpeedLabel ;
	public GameObject lionWeightLabel ;
	private string[] lionName;
	private string[] lionCost;
	private string[] lionSpeed;
	private string[] lionWeight;
	public GameObject purchaseBtn;
	public GameObject EmptyBox;
	public GameObject CheckedBox;

	GameObject[] lionsArray ;
	string buyButtonSprite;
	// Use this for initialization
	void Start () {
		// Each array holds three entries indexed by UserPrefs.currentVehicle, so that value must
		// stay in 0 to 2.
		lionName = new string[3] {"Asiatic Lion", "White Lion", "African Lion"};
		lionSpeed = new string[3] {"50Km/h" , "65km/h", "55km/h"};
		lionCost = new string[3] {"Free" , "300", "500"};
		buyButtonSprite = purchaseBtn.GetComponent<UIImageButton> ().normalSprite;
		lionsArray = new GameObject[3] {GameObject.Find("MenuBrownLion").gameObject,
		GameObject.Find("MenuBlackLion").gameObject,
		GameObject.Find("MenuWhiteLion").gameObject};
		UpDateAttributes ();
	}
	void PlayRoar(){
		// RoarSound is handled by PlayMenuRoar where that component is on the model.
		lionsArray[UserPrefs.currentVehicle].SendMessage("RoarSound");
	}
	// Update is called once per frame
	void Update () {
		UpDateAttributes ();
	}

 public void UpDateAttributes(){
		// CancelInvoke drops every pending invoke on this behaviour before a new roar schedule
		// starts, first firing after 4.5 seconds and then every 12.5.
		CancelInvoke();
		InvokeRepeating("PlayRoar" , 4.5f , 12.5f);
		if(UserPrefs.vehicleUnlockArray[UserPrefs.currentVehicle] == true){
			// Unlocked lion 0 reads free; other unlocked lions read Unlocked instead of a price.
			if(UserPrefs.currentVehicle == 0){
				lionCostLabel.GetComponent<UILabel>().text = "free";
			}else{
				lionCostLabel.GetComponent<UILabel>().text = "Unlocked";
			}
			EmptyBox.SetActive(false);
			CheckedBox.SetActive(true);
		}else{
			// A locked lion re-enables the purchase button and shows its price, e.g. index 2 shows
			// 500.
			purchaseBtn.GetComponent<BoxCollider>().enabled = true;
			lionCostLabel.GetComponent<UILabel>().text = lionCost[UserPrefs.currentVehicle];
			purchaseBtn.GetComponentInChildren<UISprite>().spriteName = "unlock-up";
			EmptyBox.SetActive(true);
			CheckedBox.SetActive(false);
		}
		lionNameLabel.GetComponent<UILabel>().text = lionName[UserPrefs.currentVehicle];
		lionSpeedLabel.GetComponent<UILabel>().text = lionSpeed[UserPrefs.currentVehicle];
	}
}
