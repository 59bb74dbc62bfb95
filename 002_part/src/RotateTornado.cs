/*
 * Orbits the object each frame around a fixed world-space pivot about the vertical axis.
 */
using UnityEngine;

[System.Serializable]
public class RotateTornado : MonoBehaviour {
	public float speed;
	public Vector3 pivot;

	public RotateTornado() {
		speed = 30.0f;
		pivot = new Vector3 (0,50,0);
	}

	public void Update() {
		// Scaling by deltaTime makes speed degrees per second, independent of frame rate.
		transform.RotateAround(pivot, Vector3.up, speed * Time.deltaTime);
	}

	public void Main() {
	}
}
