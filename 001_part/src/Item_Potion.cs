/*
 * On contact with a Player-tagged collider, sends GetPotion, plays sound 2, then destroys the
 * potion.
 */
using UnityEngine;

public class Item_Potion : MonoBehaviour {

	public int Potion_Rare;

	void OnTriggerEnter2D (Collider2D other)
	{
		if(other.tag=="Player")
		{
			other.gameObject.SendMessage ("GetPotion", SendMessageOptions.DontRequireReceiver);

			EffectManager_Game.instance.PlaySFX (2);

			Destroy (this.gameObject);

		}		
	}
}
