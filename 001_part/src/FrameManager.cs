/*
 * Stores a frame rate that reaches Application.targetFrameRate only when SetFrame runs.
 */
using UnityEngine;

public class FrameManager : MonoBehaviour {

	public static FrameManager instance;

	public int FrameRate;

	void Awake()
	{
		instance = this;
	}

	public void SetFrame()
	{
		Application.targetFrameRate = FrameRate;
	}
}
