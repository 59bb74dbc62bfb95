// Stand-in for the leaderboard and achievement service: nothing is posted; each call says what would be.
using UnityEngine;

public class SocialManager : MonoBehaviour {

	public static SocialManager instance;

	void Awake()
	{
		instance = this;
	}

	public void RankEnd(int board, int score)
	{
		Debug.Log("[leaderboard stand-in] board " + board + " would get score " + score);
	}

	public void AchieveEnd(int id)
	{
		Debug.Log("[leaderboard stand-in] achievement " + id + " would unlock");
	}
}
