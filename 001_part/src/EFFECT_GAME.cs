/*
 * Mutes this object's AudioSource when the "effectoff" preference is nonzero; the check runs once,
 * in Awake.
 */
using UnityEngine;

public class EFFECT_GAME : MonoBehaviour {

	
	private AudioSource thisaudio;
	// Use this for initialization
	void Awake () {

		this.thisaudio = GetComponent<AudioSource>();
		
		if(PlayerPrefs.GetInt("effectoff")== 0)
		{
			this.thisaudio.mute = false;
		}
		else
		{
			this.thisaudio.mute = true;
		}
	}


}
