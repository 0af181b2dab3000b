using UnityEngine;

/// <summary>
/// The HUD's Thumb (coin messages on its label) and HealthBar (the health bars shown).
/// </summary>
public class HudMenuListener : MonoBehaviour {

	public int BarCounter = 5;

	public void SetExtraScore(string score){
		GetComponent<UILabel>().text = score;
	}

	public void SetHealthBar(int bars){
		BarCounter = bars;
	}
}
