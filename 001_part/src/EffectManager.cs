using UnityEngine;

/// <summary>
/// Kept across scenes: the damage-number prefabs and the interface sounds.
/// </summary>
public class EffectManager : MonoBehaviour {

	public static EffectManager instance;

	public GameObject[] OB_DAMAGETEXT;
	public AudioClip[] SFXOb;

	void Awake()
	{
		instance = this;
	}

	public void AudioPlay(int Numb_SFX)
	{
		if(PlayerPrefs.GetInt("effectoff") == 0)
		{
			GetComponent<AudioSource>().PlayOneShot(SFXOb[Numb_SFX]);
		}
	}
}
