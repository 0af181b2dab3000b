// Stand-in for the NGUI widgets the store panel uses (a UI asset): components that hold the value
// the scripts set or read, with nothing drawn.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISprite : MonoBehaviour {
	public string spriteName = "";
}

public class UIImageButton : MonoBehaviour {
	public string normalSprite = "";
}
