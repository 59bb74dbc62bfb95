using UnityEngine;

public class Attack_Trigger : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	

	/// <summary>
	/// The first enemy entering the range makes the player fire, then the trigger turns itself off
	/// until something re-enables it.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Enemy")
		{
			if(!PlayerMoveScript.instance.Skilling)
			{
				PlayerMoveScript.instance.fire();
				this.gameObject.SetActive(false);
			}
		}
	}

}
