/*
 * On contact with a Player-tagged collider, sends GetScroll with Scroll_Rare, plays sound 2, then
 * destroys the scroll.
 */
using UnityEngine;

public class Item_Scroll : MonoBehaviour {



	public int Scroll_Rare;


	void OnTriggerEnter2D (Collider2D other)
	{
		if(other.tag=="Player")
		{
			other.gameObject.SendMessage ("GetScroll", Scroll_Rare, SendMessageOptions.DontRequireReceiver);

			EffectManager_Game.instance.PlaySFX (2);

			Destroy (this.gameObject);

		}		
	}
}
