using UnityEngine;

/// <summary>
/// One shared script of type T: Instance finds the T in the scene, else makes an object holding
/// one.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour {

	static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = (T)FindObjectOfType (typeof (T));
				if (instance == null) {
					instance = new GameObject (typeof (T).Name).AddComponent<T> ();
				}
			}
			return instance;
		}
	}
}
