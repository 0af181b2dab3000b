using UnityEngine;

/// <summary>
/// The store's purchase button: pressable only while the lion shown is locked.
/// </summary>
public class StoreListener : MonoBehaviour {

	public GameObject purchaseBtn;

	void buttonActivation(){
		purchaseBtn.GetComponent<BoxCollider>().enabled = !UserPrefs.vehicleUnlockArray[UserPrefs.currentVehicle];
	}
}
