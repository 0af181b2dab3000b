using UnityEngine;

/// <summary>
/// Stand-in for the game analytics service, which can't be had here: a design event is written to
/// the log instead of being sent.
/// </summary>
public class GAManager : SingeltonBase<GAManager> {

	public void LogDesignEvent(string eventName){
		Debug.Log("Design event " + eventName);
	}
}
