using UnityEngine;

public class Attack_Trigger_Enemy : MonoBehaviour {

	public GameObject P_Ob;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Tells the owning enemy to attack and disables itself; the enemy turns it back on at the end
	/// of its attack coroutine.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player")
		{
			P_Ob.SendMessage("Attack",SendMessageOptions.DontRequireReceiver);
			this.gameObject.SetActive(false);
		}
	}

}
