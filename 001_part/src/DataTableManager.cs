/*
 * Loads game reference tables from CSV text assets into dictionaries keyed by the first column,
 * and serves lookups from them. Awake publishes the static Instance and Start parses all four
 * tables, so other objects should only query after Start has run. MADUtils.CSVLoad splits each
 * asset into rows and hands each row's fields to an AddDictionary method, which converts the
 * columns into the typed fields of a Ref class. GetWeaponData and GetLanguageData then read those
 * dictionaries by id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DataTableManager : MonoBehaviour
{
	public static DataTableManager Instance;

	public TextAsset  csv, csv_Language, csv_Artifact, csv_Weapon_Skill;
	public Dictionary<int, RefWeapon> refWeapon = new Dictionary<int, RefWeapon>();  // ITEM data
	public Dictionary<int, RefLanguage> refLanguage = new Dictionary<int, RefLanguage>();
	public Dictionary<int, RefArtifact> refArtifact = new Dictionary<int, RefArtifact>();  // ITEM data
	public Dictionary<int, RefWeaponSkill> refWeaponSkill = new Dictionary<int, RefWeaponSkill>();


	// Use this for initialization
	void Awake () 
	{
		Instance = this;
	}
	void Start () 
	{
		Initialize();
	}

	/// <summary>
	/// Returns [damage, attack speed]. Damage grows linearly with level, scaled by rarity: base 10,
	/// level 10, rarity 3 gives 10 + 10*10*0.1*3 = 40. An id missing from refWeapon throws
	/// KeyNotFoundException.
	/// </summary>
	public float[] GetWeaponData(int w_lv,int w_num)
	{
		int ta = this.refWeapon[w_num].ITEM_DAMAGE;
		int tr = this.refWeapon[w_num].ITEM_RARITY;

		float td = ((float)ta) + (float)(((float)ta)*((float)w_lv)* 0.1f * (float)tr);
		float ts = this.refWeapon[w_num].ITEM_ATSPEED;

		float[] ter = new float[2];
		ter[0] = td;
		ter[1] = ts;

		return ter;
	}

	public string GetLanguageData(int l_num)
	{
		string returnstr = string.Empty;

		// The "Language" preference picks a column, 0 to 10 in table order; any other value
		// returns string.Empty, and a missing id throws.
		switch(PlayerPrefs.GetInt("Language"))
		{
		case 0:
		returnstr = this.refLanguage[l_num].EN;
		break;
		case 1:
		returnstr = this.refLanguage[l_num].KO;
		break;
		case 2:
		returnstr = this.refLanguage[l_num].JP;
		break;
		case 3:
		returnstr = this.refLanguage[l_num].CN;
		break;
		case 4:
		returnstr = this.refLanguage[l_num].TI;
		break;
		case 5:
		returnstr = this.refLanguage[l_num].IN;
		break;
		case 6:
		returnstr = this.refLanguage[l_num].RU;
		break;
		case 7:
		returnstr = this.refLanguage[l_num].VI;
		break;
		case 8:
		returnstr = this.refLanguage[l_num].PO;
		break;
		case 9:
		returnstr = this.refLanguage[l_num].GE;
		break;
		case 10:
		returnstr = this.refLanguage[l_num].TU;
		break;
		
		}


		return returnstr;
	}


	void Initialize()
	{
		
		// The tables don't depend on each other, so the order of these calls doesn't matter; each
		// call fills one dictionary.
		MADUtils.CSVLoad(this.csv, new AddDictionary(this.AddDictionaryRefWeapon));    // ITEM data
		MADUtils.CSVLoad(this.csv_Language, new AddDictionary(this.AddDictionaryRefLanguage));

		MADUtils.CSVLoad(this.csv_Artifact, new AddDictionary(this.AddDictionaryRefArtifact));    // ITEM data
		MADUtils.CSVLoad(this.csv_Weapon_Skill, new AddDictionary(this.AddDictionaryRefWeaponSkill));

		Debug.Log("csv...LOAD done");

	}
	
	
	void AddDictionaryRefWeapon(string[] str)
	{
		// Columns are read by fixed index. Convert.ToByte throws on text that isn't a number or on
		// values above 255, and a repeated id throws from Dictionary.Add, which stops the rest of
		// the load.
		this.refWeapon.Add(Convert.ToInt32(str[0]), new RefWeapon() 
		                    {
			ITEM_NAME = Convert.ToString(str[1]),ITEM_RARITY = Convert.ToByte(str[2]),ITME_TYPE = Convert.ToByte(str[3]),
				ITEM_DAMAGE = Convert.ToByte(str[4]),ITEM_ATSPEED = Convert.ToSingle(str[5]),ITEM_ATTACK_RANGE = Convert.ToSingle(str[6]),
				ITEM_PRICE = Convert.ToByte(str[7]),ITEM_ETC = Convert.ToString(str[8])
		});
	}	
	
	void AddDictionaryRefWeaponSkill(string[] str)
	{
		this.refWeaponSkill.Add(Convert.ToInt32(str[0]), new RefWeaponSkill() 
		                          {
			WS_NAME = Convert.ToString(str[1]),WS_SKILLNUM = Convert.ToInt32(str[2]),WS_PERSENT = Convert.ToInt32(str[3]),
				WS_DAMAGE = Convert.ToInt32(str[4]),WS_CSV = Convert.ToInt32(str[5]),WS_GRADE = Convert.ToInt32(str[6]),
				WS_ETC = Convert.ToString(str[7])
		});
	}

	void AddDictionaryRefLanguage(string[] str)
	{
		this.refLanguage.Add(Convert.ToInt32(str[0]), new RefLanguage() 
		                      {
			EN = Convert.ToString(str[1]),KO = Convert.ToString(str[2]),JP = Convert.ToString(str[3]),CN = Convert.ToString(str[4]),
				TI = Convert.ToString(str[5]),IN = Convert.ToString(str[6]),RU = Convert.ToString(str[7]),VI = Convert.ToString(str[8]),
				PO = Convert.ToString(str[9]),GE = Convert.ToString(str[10]),TU = Convert.ToString(str[11])
		});
	}

	void AddDictionaryRefArtifact(string[] str)
	{
		this.refArtifact.Add(Convert.ToInt32(str[0]), new RefArtifact() 
		                                      {
			ITEM_NAME = Convert.ToString(str[1]),ITEM_RARITY = Convert.ToByte(str[2]),ITME_TYPE = Convert.ToByte(str[3]),
				ITEM_PERSENT = Convert.ToInt32(str[4]),ITEM_ETC1 = Convert.ToInt32(str[5]),
				ITEM_ETC2 = Convert.ToString(str[6])
		});
	}
}


public class MADUtils 
{
	
	public static void CSVLoad(TextAsset csvFile, AddDictionary addDictionary)
	{
		// Rows are split on '\n' only, and row 0 is skipped as a header.
		string[] dataLines = csvFile.text.Split(new char[]{ '\n'});
		
		string[] wordInLine = null;
		for (int i = 1; i < dataLines.Length; i++)
		{
			// This is a plain comma split with no quoting, so a field containing a comma shifts
			// every later column.
			wordInLine = dataLines[i].Split(new char[]{','});
			
			addDictionary(wordInLine);
		}
	}
	
	public static void DataTableToList()
	{
	}
}

public class RefArtifact
{
	public string ITEM_NAME;
	public byte ITEM_RARITY;
	public byte ITME_TYPE;
	public int ITEM_PERSENT;
	public int ITEM_ETC1;
	public string ITEM_ETC2;
}
public class RefLanguage
{
	public string EN;
	public string KO;
	public string JP;
	public string CN;
	public string TI;
	public string IN;
	public string RU;
	public string VI;
	public string PO;
	public string GE;
	public string TU;
}

/// <summary>
/// Fields follow the weapon CSV columns in order; damage, rarity and price are bytes, so their
/// table values must fit 0..255.
/// </summary>
public class RefWeapon
{
	public string ITEM_NAME;
	public byte ITEM_RARITY;
	public byte ITME_TYPE;
	public byte ITEM_DAMAGE;
	public float ITEM_ATSPEED;
	public float ITEM_ATTACK_RANGE;
	public byte ITEM_PRICE;
	public string ITEM_ETC;
}

public class RefWeaponSkill
{
	public string WS_NAME;
	public int WS_SKILLNUM;
	public int WS_PERSENT;
	public int WS_DAMAGE;
	public int WS_CSV;
	public int WS_GRADE;
	public string WS_ETC;
}
