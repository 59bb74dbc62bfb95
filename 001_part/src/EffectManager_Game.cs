/*
 * Shared scene registry of effect prefabs and sound clips, reached through the static instance;
 * Bimob spawns Effectob[0] and Effectob[3]. PlaySFX plays a clip unless "effectoff" is set.
 */
using UnityEngine;

public class EffectManager_Game : MonoBehaviour {
	
	public GameObject[] Effectob;
	public GameObject[] Skillob;
	public GameObject[] S_Skillob;
	public AudioClip[] SFXOb;
	public static EffectManager_Game instance;

	// Use this for initialization
	void Start () {
		// instance is only set once Start runs, so it is null to callers before that.
		instance = this;
	}
	
	public void PlaySFX(int Numb_SFX)
	{
		if(PlayerPrefs.GetInt("effectoff") == 0)
		{
			GetComponent<AudioSource>().PlayOneShot(SFXOb[Numb_SFX]);
		}
	}
}
