using UnityEngine;

/// <summary>
/// Destroys its object Des_Time seconds after it starts.
/// </summary>
public class Des_Second : MonoBehaviour {

	public float Des_Time;
	// Use this for initialization
	void Start () {
		Destroy(this.gameObject, Des_Time);
	}
}
