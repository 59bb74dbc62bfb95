// Stand-in for the NGUI widgets (not NGUI's code): a widget keeps what the scripts set, and the host prints it.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;
}

public class UISprite : MonoBehaviour {
	public string spriteName = "";
	public Color color = Color.white;
	public float alpha = 1;
}

public class UISlider : MonoBehaviour {
	public float value;
}
