using UnityEngine;

public class Set_Petob : MonoBehaviour {
	public GameObject[] ob_pet;
	// Use this for initialization
	void Start () {
		//pet System Data manager here
		int mynum_ = Singleton<DataManager>.Instance.gameData.Selected_Pet;

		SetPET (mynum_);
	}
	void SetPET(int petnumb_)
	{
		// All pets are switched off first so only the chosen one stays active.
		for (int i = 0; i < ob_pet.Length; i++) {
			ob_pet [i].SetActive (false);
		}
		ob_pet [petnumb_].SetActive (true);
	}


}
