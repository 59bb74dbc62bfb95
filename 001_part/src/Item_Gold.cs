using UnityEngine;

/// <summary>
/// Carries no behaviour; the gold pickup is identified by prefab alone.
/// </summary>
public class Item_Gold : MonoBehaviour {


	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

}
