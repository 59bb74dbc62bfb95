/*
 * Holds a second bank of sound clips and plays one by index through its AudioSource unless
 * "effectoff" is nonzero.
 */
using UnityEngine;

public class EffectManager2_Game : MonoBehaviour {
	
	public AudioClip[] SFXOb2;
	public static EffectManager2_Game instance;

	// Use this for initialization
	void Start () {
		instance = this;
	}
	
	public void PlaySFX(int Numb_SFX)
	{
		if(PlayerPrefs.GetInt("effectoff") == 0)
		{
			GetComponent<AudioSource>().PlayOneShot(SFXOb2[Numb_SFX]);
		}
	}
}
