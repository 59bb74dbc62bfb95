using UnityEngine;

/// <summary>
/// The music kept across scenes: "bgm" names the track, and "bgmoff" mutes it as InGameBgm does.
/// </summary>
public class BGM_MANAGER : MonoBehaviour {

	public static BGM_MANAGER instance;

	public AudioClip[] BGM;

	void Awake()
	{
		instance = this;
	}

	public void SetBgm()
	{
		AudioSource thisaudio = GetComponent<AudioSource>();
		thisaudio.clip = BGM[PlayerPrefs.GetInt("bgm")];
		thisaudio.Play();
		if(PlayerPrefs.GetInt("bgmoff") == 0)
		{
			thisaudio.mute = false;
		}
		else
		{
			thisaudio.mute = true;
		}
	}
}
