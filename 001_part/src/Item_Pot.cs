/*
 * Breaks a pot. It spawns effect 7, scatters GetGold copies of the first item prefab just above
 * the pot, and swaps in NextPot unless DestoryThis is set. It then rolls separate chances for a
 * gem and a Grade-indexed scroll, and finally destroys the pot.
 */
using UnityEngine;

public class Item_Pot : MonoBehaviour {

	public int Grade;

	public int GetGold;
	public GameObject NextPot;

	public int ScrollPersent;

	public int GemPersent;

	public bool DestoryThis;


	public void Break_Pot()
	{
		Instantiate (EffectManager_Game.instance.Effectob [7], transform.position, transform.rotation);

		for (int i = 0; i < GetGold; i++) {
			Vector3 random_ = new Vector3 (Random.Range(-0.1f,0.1f),Random.Range(0.1f,0.3f),0f);
			Instantiate (ItemManager.instance.ItemOb[0], transform.position+random_, transform.rotation);
		}
		if (!DestoryThis) {
			Instantiate (NextPot, transform.position, transform.rotation);			
		}

		// Random.Range(0,100) returns 0–99, so a GemPersent of 30 drops a gem on 30 of 100 rolls;
		// 0 never drops one, and 100 or more always does.
		if (Random.Range (0, 100) < GemPersent) {
			Vector3 random_ = new Vector3 (Random.Range(-0.1f,0.1f),Random.Range(0.1f,0.3f),0f);
			Instantiate (ItemManager.instance.ItemOb[2], transform.position+random_, transform.rotation);
		}


		if (Random.Range (0, 100) < ScrollPersent) {
			Vector3 random_ = new Vector3 (Random.Range(-0.1f,0.1f),Random.Range(0.1f,0.3f),0f);
			// Grade must be a valid index into ScrollOb whenever ScrollPersent is above 0.
			Instantiate (ItemManager.instance.ScrollOb[Grade], transform.position+random_, transform.rotation);
		}
		Destroy (this.gameObject);	
	}
}
