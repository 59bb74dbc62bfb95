// Stand-in for the ad services: no ad is shown or paid for; each call says what would happen.
using UnityEngine;

public class FullAD_InGame_DNPH : MonoBehaviour {

	public static FullAD_InGame_DNPH instance;

	void Awake()
	{
		instance = this;
	}

	public void View_Ads()
	{
		Debug.Log("[ad stand-in] an interstitial ad would show");
	}
}

public class UnityAds_Cymelix_DNPH : MonoBehaviour {

	public static UnityAds_Cymelix_DNPH instance;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// The rewarded video plays to its end at once; its finish callback hands the reward to the game.
	/// </summary>
	public void ViewViedeo_Reward_3x()
	{
		Debug.Log("[ad stand-in] the rewarded video played to its end");
		GameScript.instance.reward3x_end();
	}
}
