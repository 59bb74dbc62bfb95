using UnityEngine;

public class Pet_PotBreaker : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Any collider tagged "Pot" touching the pet receives Break_Pot.
	/// </summary>
	void OnTriggerEnter2D (Collider2D other)
	{
		if(other.tag=="Pot")
		{
			other.gameObject.SendMessage ("Break_Pot", SendMessageOptions.DontRequireReceiver);
		}		
	}
}
