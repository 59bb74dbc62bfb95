/*
 * Touching a Flag-tagged trigger while Game_State is 0 stops the walk animation, sets Game_State
 * to 8, and then sets it to 10 five seconds later.
 */
using UnityEngine;
using System.Collections;

public class PlayerEndCollider : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other)
	{
		
		if (other.tag == "Flag") {
			cleargame ();
		}
		
	}

	void cleargame()
	{
		//game win

		if(GameScript.Game_State==0)
		{
			
			StartCoroutine ("WaitClearGame");
			PlayerMoveScript.instance.PlayerAni.SetBool ("walk", false);

		}
	}

	IEnumerator WaitClearGame()
	{
		
		// Leaving state 0 at once stops the 0 check in cleargame from starting the coroutine
		// again.
		GameScript.Game_State = 8;

		yield return new WaitForSeconds (5);

		GameScript.Game_State =10;


		
	}
}
