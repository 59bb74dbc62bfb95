/*
 * Adds the given amount to one of three counters on the shared GameScript instance and, while the
 * "effectoff" preference is 0, plays the coin clip through this object's AudioSource.
 */
using UnityEngine;

public class Item_Box : MonoBehaviour {




	public AudioClip SFX_GETCOIN;


	void GETGOLD(int GetGoldNumber)
	{
		GameScript.instance.GETGOLD += GetGoldNumber;

		//then SFX
		if (PlayerPrefs.GetInt ("effectoff") == 0) {

			GetComponent<AudioSource> ().PlayOneShot (SFX_GETCOIN);
		}
	}


	void GETGEM(int GetGemNumber)
	{
		GameScript.instance.GETGEM += GetGemNumber;
		//then SFX
		if (PlayerPrefs.GetInt ("effectoff") == 0) {

			GetComponent<AudioSource> ().PlayOneShot (SFX_GETCOIN);
		}
	}

	void GETPUPPLE(int GetGemNumber)
	{
		GameScript.instance.GETPUPPLE += GetGemNumber;
		//then SFX
		if (PlayerPrefs.GetInt ("effectoff") == 0) {

			GetComponent<AudioSource> ().PlayOneShot (SFX_GETCOIN);
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
	}
}
