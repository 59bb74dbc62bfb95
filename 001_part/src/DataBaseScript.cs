using UnityEngine;

public class DataBaseScript : MonoBehaviour {

	public static DataBaseScript instance;

	public int MAX_HAVE_GOLD;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Seconds as "mm:ss"; e.g. 75 gives "01:15".
	/// </summary>
	public string SecondToTime(int second)
	{
		return string.Format("{0:00}:{1:00}", second / 60, second % 60);
	}
}
