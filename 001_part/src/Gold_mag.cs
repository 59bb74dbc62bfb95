/*
 * A dropped gold, gem or pupple pickup that flies to the "GoldFormPos" object once MagActive runs,
 * either from a tap or on its own after 3 seconds. Touching an "Itembox" collider passes GoldNum
 * to that object by a message chosen by Type_This and destroys the pickup.
 */
using UnityEngine;
using System.Collections;

public class Gold_mag : MonoBehaviour {
	private float timer;
	public bool magnet;
	private GameObject playerob;

	public int GoldNum;

	public bool Gem_true;
	public int Type_This; // gold = 0 , Gem = 1 , pupple = 2;


	private Vector3 pos = new Vector3(0,0,0);
	void Start(){

		playerob = GameObject.Find("GoldFormPos");

		StartCoroutine("WaitGetItme");

	}

	IEnumerator WaitGetItme()
	{
		yield return new WaitForSeconds(3f);
		if(magnet == false)
		{
			MagActive();
		}
	}

	void Setgold(int goldnumber_)
	{
		// Stores double the given amount: 15 becomes 30.
		int temp = goldnumber_ * 2;

		GoldNum = temp;
	}

	void Update () {	
		if (magnet)
		{
			pos = playerob.transform.position;
			                
			timer += Time.deltaTime;	
			// Moves a quarter of the remaining distance each frame: 8 units away becomes 6, then
			// 4.5.
			transform.position = Vector3.Lerp (gameObject.transform.position , pos, 0.25f);
		}

	}	
	
	void OnTriggerEnter2D(Collider2D other) 
	{	
		if(other.transform.tag == "Itembox")
		{
			switch(Type_This)
			{
			case 0 :
				other.gameObject.SendMessage("GETGOLD", GoldNum, SendMessageOptions.DontRequireReceiver);	
				break;
			case 1 :
				other.gameObject.SendMessage("GETGEM", GoldNum, SendMessageOptions.DontRequireReceiver);	
				break;
			case 2 :
				other.gameObject.SendMessage("GETPUPPLE", GoldNum, SendMessageOptions.DontRequireReceiver);	
				break;
			}
			Destroy(gameObject);
		}
	} 
	
	public void MagActive() {
		GetComponent<Rigidbody2D>().isKinematic = true;
		magnet = true;
	}
}
