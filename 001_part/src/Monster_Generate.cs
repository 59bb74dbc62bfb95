/*
 * Holds per-stage monster lists for normal and boss-raid stages and spawns each list evenly spaced
 * from x 2 toward the flag. Map_Generate calls it right after creating the flag, since spacing is
 * read from Endob. instance is set in Awake, which Unity runs before Start on scene objects.
 */
using UnityEngine;
public class Monster_Generate : MonoBehaviour {

	public static Monster_Generate instance;

	[System.Serializable]
	public class StageMonster
	{
		public string StageName;
		public int LV;
		public GameObject[] MonsterOb;

	}

	public StageMonster[] MonsterClass;
	public StageMonster[] MonsterClass_Bossraid;

	void Awake()
	{
		instance = this;
	}



	public void GenerateMonster(int stagenum)
	{
		// Spacing is (flag x − 2) / count. For example, a flag at 12 with 4 monsters gives 2.5,
		// placing them at 2, 4.5, 7 and 9.5. Each one is sent SetLv with the stage's LV, and an
		// empty list spawns nothing.
		float poslimit = Map_Generate.instance.Endob.transform.position.x - 2;
		//then instantiate

		float distance_ = poslimit / MonsterClass [stagenum].MonsterOb.Length;

		for (int i = 0; i < MonsterClass [stagenum].MonsterOb.Length; i++) {
			Vector3 BgPos = new Vector3 (2f+(i*distance_), -0.36f, 0);
			GameObject bgtile = Instantiate(MonsterClass[stagenum].MonsterOb[i],BgPos,transform.rotation) as GameObject;
			bgtile.SendMessage ("SetLv", MonsterClass [stagenum].LV, SendMessageOptions.DontRequireReceiver);
		}
	}


	/// <summary>
	/// Same placement as GenerateMonster, using the boss-raid list.
	/// </summary>
	public void GenerateMonster_Boss(int stagenum)
	{
		float poslimit = Map_Generate.instance.Endob.transform.position.x - 2;
		//then instantiate

		float distance_ = poslimit / MonsterClass_Bossraid [stagenum].MonsterOb.Length;

		for (int i = 0; i < MonsterClass_Bossraid [stagenum].MonsterOb.Length; i++) {
			Vector3 BgPos = new Vector3 (2f+(i*distance_), -0.36f, 0);
			GameObject bgtile = Instantiate(MonsterClass_Bossraid[stagenum].MonsterOb[i],BgPos,transform.rotation) as GameObject;
			bgtile.SendMessage ("SetLv", MonsterClass_Bossraid [stagenum].LV, SendMessageOptions.DontRequireReceiver);
		}
	}
}
