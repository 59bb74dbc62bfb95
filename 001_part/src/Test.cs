using UnityEngine;

/// <summary>
/// Debug buttons that log DataTableManager lookups: the weapon name for idid, the damage and speed
/// of weapon 3 at level 10, and four language columns for idid. An idid missing from a table throws
/// KeyNotFoundException.
/// </summary>
public class Test : MonoBehaviour {

	public int idid;
	public string Name;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnGUI () 
	{
		if (GUI.Button(new Rect(0,0,100,100), "GO"))
		{
			Debug.Log(DataTableManager.Instance.refWeapon[this.idid].ITEM_NAME);
		}

		if (GUI.Button(new Rect(100,0,100,100), "result"))
		{
			// Each call computes the whole pair again; index 0 is damage and index 1 is attack
			// speed.
			float rt = DataTableManager.Instance.GetWeaponData(10,3)[0];
			float rt2 = 	DataTableManager.Instance.GetWeaponData(10,3)[1];
			Debug.Log("dam = "+rt+"\nat_spped = "+rt2);
		}

		if (GUI.Button(new Rect(100,100,100,100), "Language"))
		{
			Debug.Log(DataTableManager.Instance.refLanguage[this.idid].EN);
			Debug.Log(DataTableManager.Instance.refLanguage[this.idid].KO);
			Debug.Log(DataTableManager.Instance.refLanguage[this.idid].RU);
			Debug.Log(DataTableManager.Instance.refLanguage[this.idid].JP);
		}
	}
}
