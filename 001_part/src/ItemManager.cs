using UnityEngine;

public class ItemManager : MonoBehaviour {

	public GameObject[] ItemOb;
	public GameObject[] ScrollOb; // scroll

	public static ItemManager instance;
	// Use this for initialization
	void Start () {
		// Set in Start, so scripts reading instance earlier in the same frame see null.
		instance = this;
	}
}
