using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The save: GameData in a file under Application.persistentDataPath. No file gives a new GameData.
/// </summary>
public class DataManager {

	public GameData gameData;

	public DataManager()
	{
		LoadData();
	}

	string FilePath()
	{
		return Path.Combine(Application.persistentDataPath, "gamedata.xml");
	}

	public void LoadData()
	{
		if(File.Exists(FilePath()))
		{
			using(FileStream stream = File.OpenRead(FilePath()))
			{
				gameData = (GameData)new XmlSerializer(typeof(GameData)).Deserialize(stream);
			}
		}
		else
		{
			gameData = new GameData();
		}
	}

	public void SaveData()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		using(FileStream stream = File.Create(FilePath()))
		{
			new XmlSerializer(typeof(GameData)).Serialize(stream, gameData);
		}
	}
}

public class GameData {

	public int Selected_Pet;
	public int gold;
	public int gem;
	public int coin_boss;
	public int Scroll_Normal;
	public int Scroll_Magic;
	public int Scroll_Rare;
	public int Scroll_Unique;
	public int ClearStage;
	// Progress on difficulties 1 and 2 and in the boss raid, at indexes 1 to 3.
	public int[] eventClear = new int[4];
	// Purchases; index 4 grants the 3x reward without an ad.
	public int[] INAPP = new int[5];
	public int player_potion;
}
