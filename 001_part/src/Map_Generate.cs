/*
 * Builds a stage at Start from PlayerPrefs: Mode picks the normal or boss table, and a stored
 * index picks the StageMap entry. Generation lays a row of tiles with random pots and lanterns,
 * puts a flag on the second-to-last tile, and asks Monster_Generate to spawn monsters up to that
 * flag. It also stacks a wall on the last tile and adds backgrounds. Once the flag exists, Update
 * moves a head sprite in proportion to the player's x.
 */
using UnityEngine;
public class Map_Generate : MonoBehaviour {


	public int MaxStage;

	/// <summary>
	/// Percent chance per tile; 0 places no pots and 100 places one on every tile.
	/// </summary>
	public int PotPersent;

	public int LentonPersent;

	//first TIle
	public GameObject[] TileOb;

	//Tile Bg
	public GameObject[] BgOb;
	public GameObject FlagOb;
	public GameObject ParentsOb;

	public GameObject[] PotOb;
	public GameObject[] LentonOb;


	/// <summary>
	/// EndDis is the head sprite's local x; EndDis_Max is the flag's x minus the player's x at the
	/// moment the flag is made.
	/// </summary>
	float EndDis;
	float EndDis_Max;

	GameObject Playerob;

	[HideInInspector]
	public GameObject Endob;
	public GameObject Sprite_Head;

	Vector3 Head_Pos;

	public static Map_Generate instance;

	/// <summary>
	/// Gates Update so that CheckDis runs only after Playerob and EndDis_Max are set.
	/// </summary>
	bool maploaded;
	/// <summary>
	/// Map_Size is the tile count, Map_TileType indexes TileOb and Map_BgType indexes BgOb.
	/// </summary>
	[System.Serializable]
	public class StageMap
	{
		public string Map_Name;

		public int Map_Size;

		public int Map_TileType;

		public int Map_BgType;

	}	
		

	public StageMap[] MapClass;
	public StageMap[] MapClass_Boss;

	public int Mode;

	//0 stage mode
	//1 boss mode


	void Start () {
	
		// Must be set before generation, because Monster_Generate reads
		// Map_Generate.instance.Endob during this same Start.
		instance = this;
		maploaded = false;
		Mode = PlayerPrefs.GetInt ("Mode");


		// Any other Mode builds nothing and leaves maploaded false.
		switch (Mode) {
		case 0:
			// The same index is used for Monster_Generate's MonsterClass, so both arrays need an
			// entry at it.
			intstage = PlayerPrefs.GetInt ("Stage");
			GenerateMap (MapClass [intstage].Map_Size, MapClass [intstage].Map_TileType, MapClass [intstage].Map_BgType);
			break;
		case 1:
			intstage = PlayerPrefs.GetInt ("Stage_Boss");
			GenerateMap_Boss (MapClass_Boss [intstage].Map_Size, MapClass_Boss [intstage].Map_TileType, MapClass_Boss [intstage].Map_BgType);
			break;
		}
	}
	public int intstage;
		
	void GenerateMap(int size, int tiletype, int maptype)
	{
		
		
		for (int i = 0; i < size; i++) {

			// Tile i sits at x = -1.24 + 0.24i, so i = 10 gives 1.16.
			Vector3 TilePOs=new Vector3((-1.24f)+((i)*0.24f),-0.65f,0);
			GameObject tiles = Instantiate (TileOb [tiletype], TilePOs, transform.rotation) as GameObject;
			tiles.transform.parent = ParentsOb.transform;


			// Maps the stage level to a prop index for PotOb and LentonOb: below 10 gives 0, 10–19
			// gives 1, 20–34 gives 2, 35–49 gives 3, and 50 or more gives 4. For example, LV 27
			// picks index 2.
			int g_tiletype = 0;
			int intlv = Monster_Generate.instance.MonsterClass [intstage].LV;
			if (intlv < 10) {

				g_tiletype = 0;
			} else if ((intlv >= 10) && intlv < 20) {

					g_tiletype = 1;
			
			} else if ((intlv >= 20) && (intlv < 35)) {

					g_tiletype = 2;
			
			} else if ((intlv >= 35) && (intlv < 50)) {
					g_tiletype = 3;
			
			} else if (intlv >= 50) {
						g_tiletype = 4;
			
			}


			int RandomPotPos = Random.Range (0,100);

			if (RandomPotPos < PotPersent) {
				
				// The pot sits 0.21 above the tile, at z -0.1 so it is in front of it.
				Vector3 PotPos = new Vector3 (0, 0.21f, -0.1f);
				GameObject pots = Instantiate (PotOb [g_tiletype], TilePOs+PotPos, transform.rotation) as GameObject;
				pots.transform.parent = ParentsOb.transform;
			}

			int RandomLentonPos = Random.Range (0,100);

			if (RandomLentonPos < LentonPersent) {
				
				Vector3 LentonPos = new Vector3 (0, 0.828f, -0.1f);
				GameObject pots = Instantiate (LentonOb [g_tiletype], TilePOs+LentonPos, transform.rotation) as GameObject;
				pots.transform.parent = ParentsOb.transform;
			}



			// The flag goes 0.24 above the second-to-last tile, and a scene object named "Player"
			// must exist here. If size is below 2, no flag is made and maploaded stays false.
			if (i == (size - 2)) 
			{
				//then Make Flag
				GameObject flag = Instantiate(FlagOb,TilePOs+new Vector3(0,0.24f,0),transform.rotation)as GameObject;
				flag.transform.parent = ParentsOb.transform;
				Playerob = GameObject.Find ("Player");
				Endob = flag;
				EndDis_Max = Endob.transform.position.x - Playerob.transform.position.x;

				//then Monster Generate
				Monster_Generate.instance.GenerateMonster (intstage);

				maploaded = true;


			}
			// Stacks five more tiles on the last column, at y -0.41 up to 0.55 in steps of 0.24.
			if (i == (size - 1)) {
				for (int j = 0; j < 5; j++) {
					Vector3 TilePOs_plus = new Vector3 ((-1.24f) + ((i) * 0.24f), -0.65f + ((0.24f) * (j + 1)), 0);
					GameObject tiles_plus = Instantiate (TileOb [tiletype], TilePOs_plus, transform.rotation) as GameObject;
					tiles_plus.transform.parent = ParentsOb.transform;
				}
				
			}
			
		}
		// One background per full 20 tiles: size 50 gives 2, at x 2 and 8.4; any size under 20
		// gives none.
		int intbg = size / 20;

		for (int i = 0; i < intbg; i++) {
			Vector3 BgPos = new Vector3 (2f+(i*6.4f), 0, 0);
			GameObject bgtile = Instantiate(BgOb[maptype],BgPos,transform.rotation) as GameObject;
			bgtile.transform.parent = ParentsOb.transform;
		}
	}

	/// <summary>
	/// Same steps as GenerateMap, but it reads the level from MonsterClass_Bossraid and spawns
	/// through GenerateMonster_Boss.
	/// </summary>
	void GenerateMap_Boss(int size, int tiletype, int maptype)
	{


		for (int i = 0; i < size; i++) {

			Vector3 TilePOs=new Vector3((-1.24f)+((i)*0.24f),-0.65f,0);
			GameObject tiles = Instantiate (TileOb [tiletype], TilePOs, transform.rotation) as GameObject;
			tiles.transform.parent = ParentsOb.transform;


			int g_tiletype = 0;
			int intlv = Monster_Generate.instance.MonsterClass_Bossraid [intstage].LV;
			if (intlv < 10) {

				g_tiletype = 0;
			} else if ((intlv >= 10) && intlv < 20) {

				g_tiletype = 1;

			} else if ((intlv >= 20) && (intlv < 35)) {

				g_tiletype = 2;

			} else if ((intlv >= 35) && (intlv < 50)) {
				g_tiletype = 3;

			} else if (intlv >= 50) {
				g_tiletype = 4;

			}


			int RandomPotPos = Random.Range (0,100);

			if (RandomPotPos < PotPersent) {

				Vector3 PotPos = new Vector3 (0, 0.21f, -0.1f);
				GameObject pots = Instantiate (PotOb [g_tiletype], TilePOs+PotPos, transform.rotation) as GameObject;
				pots.transform.parent = ParentsOb.transform;
			}

			int RandomLentonPos = Random.Range (0,100);

			if (RandomLentonPos < LentonPersent) {

				Vector3 LentonPos = new Vector3 (0, 0.828f, -0.1f);
				GameObject pots = Instantiate (LentonOb [g_tiletype], TilePOs+LentonPos, transform.rotation) as GameObject;
				pots.transform.parent = ParentsOb.transform;
			}


			if (i == (size - 2)) 
			{
				//then Make Flag
				GameObject flag = Instantiate(FlagOb,TilePOs+new Vector3(0,0.24f,0),transform.rotation)as GameObject;
				flag.transform.parent = ParentsOb.transform;
				Playerob = GameObject.Find ("Player");
				Endob = flag;
				EndDis_Max = Endob.transform.position.x - Playerob.transform.position.x;

				//then Monster Generate
				Monster_Generate.instance.GenerateMonster_Boss (intstage);

				maploaded = true;


			}
			if (i == (size - 1)) {
				for (int j = 0; j < 5; j++) {
					Vector3 TilePOs_plus = new Vector3 ((-1.24f) + ((i) * 0.24f), -0.65f + ((0.24f) * (j + 1)), 0);
					GameObject tiles_plus = Instantiate (TileOb [tiletype], TilePOs_plus, transform.rotation) as GameObject;
					tiles_plus.transform.parent = ParentsOb.transform;
				}

			}

		}
		int intbg = size / 20;

		for (int i = 0; i < intbg; i++) {
			Vector3 BgPos = new Vector3 (2f+(i*6.4f), 0, 0);
			GameObject bgtile = Instantiate(BgOb[maptype],BgPos,transform.rotation) as GameObject;
			bgtile.transform.parent = ParentsOb.transform;
		}
	}
		
	/// <summary>
	/// Scales the player's x by 170 over EndDis_Max. With EndDis_Max 20 and the player at x 10, the
	/// head moves to local x 85.
	/// </summary>
	void CheckDis()
	{
		//tohow moving player
		EndDis = Playerob.transform.position.x*170 / EndDis_Max;
		Head_Pos = new Vector3 (EndDis, 0, 0);

		Sprite_Head.transform.localPosition = Head_Pos;
	}

	void Update () {
		if (maploaded) {
			CheckDis ();
		}
	}
}
