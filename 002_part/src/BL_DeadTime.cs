/*
 * Schedules the host game object for destruction deadTime seconds after Awake runs.
 */
using UnityEngine;

[System.Serializable]
public partial class BL_DeadTime : MonoBehaviour {
	public BL_DeadTime() {
	}

	public void Awake () {
		Destroy(gameObject, deadTime);
	}

	public void Main() {
	}
}
