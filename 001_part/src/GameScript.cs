/*
 * Runs one play session's HUD, pause and end-of-run flow. Awake reads mode, difficulty and stage
 * from PlayerPrefs and labels the HUD; Start zeroes the run's gold, gem, pupple and scroll
 * tallies. Each frame Update calls INGAMESTATE, a switch on the static Game_State that picks which
 * panels show and, in states 9 and 10, saves rewards to DataManager once, guarded by Bool_GameEnd.
 * Settings kept in PlayerPrefs treat 0 as on and are all redrawn by CheckUI_Once_Auto. The exit
 * methods save the potion count and load another scene, and play10x counts down a series of runs
 * that reloads itself after each clear.
 */
using UnityEngine;

public class GameScript : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awoken GameScript.
	/// </summary>
	public static GameScript instance;
	/// <summary>
	/// Static, so one value is shared by every GameScript and survives a scene load; Start sets it
	/// back to 0. Within this class only 0 and 1 are ever assigned, through Start, topause and
	/// toresume.
	/// </summary>
	public static int Game_State;

	public UISprite Sprite_Dungeon_Color;
	public UILabel Label_DungeonNum;
	public UILabel Label_2X;
	public UILabel Label_AUTO;
	public UISprite Sprite_Btn_2x;
	public UISprite Sprite_Btn_auto;

	public UISprite Sprite_Btn_auto_potion;
	public UISprite Sprite_Btn_auto_potion_inpause;
	public UISprite Sprite_Btn_Cam_Shake;
	public UISlider Slider_Hp_auto_portion;

	public UISprite Sprite_Btn_playerhpbar;

	public UISprite Sprite_Btn_h_quality;
	public GameObject[] Active_H_Quality;

	public GameObject Player_Hp_Bar_Sprite;

	public UILabel Label_GOLD;
	public int GETGOLD;

	public int GETGEM;
	public int GETPUPPLE;

	public GameObject UI_AUTOUI;

	public UILabel Label_Potion;

	public int Mode;
	public int NowStage;
	public int NowStage_Boss;

	public GameObject UI_NORMAL;
	public GameObject UI_PAUSE;
	public GameObject UI_OVER;
	public GameObject UI_CLEAR;

	public UISprite[] Sprite_Star;

	public GameObject UI_BTN_NEXT;
	/// <summary>
	/// Set once the end-of-run rewards are saved; INGAMESTATE runs every frame, so without it
	/// states 9 and 10 would add the same gold to the save on each frame.
	/// </summary>
	bool Bool_GameEnd;

	public UISlider Bar_Hp;
	public UILabel Label_Hp;
	public UILabel Label_ClearStage;
	public UILabel Label_GetGold;
	public UILabel Label_GetGold_Plus;
	public UILabel Label_GetGem;
	public UILabel Label_GetPupple;
	public UILabel Label_GetGold_Event;
	public GameObject Ob_Event;
	/// <summary>
	/// Indexes 0 to 3 hold this run's normal, magic, rare and unique scroll counts, matching
	/// Label_GetScroll and OB_REWARD_ITEM by index.
	/// </summary>
	public int[] GET_SCROLL = new int[5];
	public UILabel[] Label_GetScroll = new UILabel[4];
	public int Difficlut;
	public UILabel Label_Difficult;
	
	
	public UILabel Label_Time_Clear;
	
    private Ray ray;
    private RaycastHit2D hit;

	public GameObject[] UI_MODE_0_OB;
	public GameObject[] UI_MODE_1_OB;

	public GameObject  UI_ITEM_ACTIVE_ONOFF;
	public GameObject Btn_reward3x;
	public GameObject Btn_reward3x_end;
	public GameObject[] OB_REWARD_ITEM;
	public GameObject OB_REWARD_GOLD;
	public GameObject OB_REWARD_GEM;
	public GameObject OB_REWARD_PUPPLE;

	public UISprite Sprite_REPLAY_BR;

	public UILabel Label_10x;

	/// <summary>
	/// Seconds of play summed from Time.deltaTime while Game_State is 0, so it follows the time
	/// scale: 40 real seconds at the 1.5 scale of 2x mode count as 60.
	/// </summary>
	public float Time_Clear;

	void Awake()
	{

		instance = this;

		// Read before Set_Mode_Setting, whose labels and panel choice depend on these values; an
		// unset key reads as 0, which selects mode 0 at difficulty 0.
		Mode = PlayerPrefs.GetInt("Mode");
		Difficlut = PlayerPrefs.GetInt("difficult");
		NowStage  = PlayerPrefs.GetInt("Stage");
		NowStage_Boss = PlayerPrefs.GetInt("Stage_Boss");


		Set_Mode_Setting();

		Debug.Log("THIS STAGE : " + NowStage );
		Debug.Log("mode : " + Mode );
		Debug.Log("Diffi : " + Difficlut );

		Bool_GameEnd = false;

		FrameManager.instance.SetFrame();

		Set10x_UI();

		Time_Clear = 0;
	}

	void Set10x_UI()
	{
		// Shows the remaining count of a 10x series: right after torestart_10x sets 10 the label
		// reads "(10 / 10)", and after that run's clear it drops to 9, so the next run reads "(9 /
		// 10)". Outside a series the count is 0 and the label is blank.
		if(PlayerPrefs.GetInt("play10x") > 0)
		{
			Label_10x.text = "(" + PlayerPrefs.GetInt("play10x") + " / 10)";
		}
		else
		{
			Label_10x.text = string.Empty;
		}
	}
	void Set_Mode_Setting()
	{
		// Mode 0 labels the floor as NowStage followed by "F" and colors it by difficulty; mode 1
		// labels with NowStage_Boss and shows no difficulty. Each branch activates its own object
		// set and hides the other; any other mode leaves labels and objects as set in the scene.
		switch(Mode)
		{
		case 0 :
			Label_DungeonNum.text = DataTableManager.Instance.GetLanguageData(58) + " " + NowStage + "F";
			Label_ClearStage.text = DataTableManager.Instance.GetLanguageData(58) + " " + NowStage + "F "+DataTableManager.Instance.GetLanguageData(36);
			Label_DungeonNum.color = Color.yellow;
			Sprite_Dungeon_Color.color = Color.yellow;


			// Difficulties outside 0 to 2 leave Label_Difficult as it was.
			switch(Difficlut)
			{
			case 0 :
				Label_Difficult.text = string.Empty + DataTableManager.Instance.GetLanguageData(45);
				Label_Difficult.color = Color.white;
				break;
			case 1 :
				Label_Difficult.text = string.Empty + DataTableManager.Instance.GetLanguageData(46);
				Label_Difficult.color = Color.yellow;
				break;
			case 2 :
				Label_Difficult.text = string.Empty + DataTableManager.Instance.GetLanguageData(47);
				Label_Difficult.color = Color.red;
				break;
			
			}

			for(int a = 0; a < UI_MODE_0_OB.Length; a++)
			{
				UI_MODE_0_OB[a].SetActive(true);
			}

			for(int b = 0; b < UI_MODE_1_OB.Length; b++)
			{
				UI_MODE_1_OB[b].SetActive(false);
			}

			break;
		case 1 :
			Label_DungeonNum.text = DataTableManager.Instance.GetLanguageData(345) + " " + NowStage_Boss + string.Empty;
			Label_ClearStage.text = DataTableManager.Instance.GetLanguageData(345) + " " + NowStage_Boss + " "+DataTableManager.Instance.GetLanguageData(36);
			Label_DungeonNum.color = Color.magenta;
			Sprite_Dungeon_Color.color = Color.magenta;

			Label_Difficult.text = string.Empty;
			Label_Difficult.color = Color.magenta;

			for(int c = 0; c < UI_MODE_0_OB.Length; c++)
			{
				UI_MODE_0_OB[c].SetActive(false);
			}

			for(int d = 0; d < UI_MODE_1_OB.Length; d++)
			{
				UI_MODE_1_OB[d].SetActive(true);
			}

			break;
		}
	}
	
	void Start () 
	{
		// Resets the shared state and this run's tallies, since the static Game_State keeps its
		// value across scene loads.
		Game_State = 0;
		GETGOLD = 0 ;
		GETGEM = 0 ;
		GETPUPPLE = 0 ;

		GET_SCROLL[0] = 0;
		GET_SCROLL[1] = 0;
		GET_SCROLL[2] = 0;
		GET_SCROLL[3] = 0;
		GET_SCROLL[4] = 0;



		// Draws the settings buttons and the potion slider from saved preferences before the first
		// frame.
		CheckUI_Once_Auto();
		CheckUI_Once_Portion_Bar();
	}

	void CheckUI_Once_Portion_Bar()
	{
		Slider_Hp_auto_portion.value = PlayerPrefs.GetFloat("potion_float");
	}
	public void Change_Auto_Portion_Bar()
	{
		// A slider dragged to 0 is pushed back to 0.05, so the saved "potion_float" threshold is
		// never zero.
		float hp_num = Slider_Hp_auto_portion.value;
		if(hp_num <= 0)
		{
			hp_num = 0.05f;
			Slider_Hp_auto_portion.value = hp_num;
		}
		PlayerPrefs.SetFloat("potion_float",hp_num);
	}

	void toauto_potion()
	{
		// Flips between 0 and 1, and any other nonzero value also goes to 0. In these settings 0
		// means on, and CheckUI_Once_Auto redraws all four buttons after any toggle.
		if(PlayerPrefs.GetInt("potion_auto") == 0)
		{
			PlayerPrefs.SetInt("potion_auto",1);
		}
		else
		{
			PlayerPrefs.SetInt("potion_auto",0);
		}
		CheckUI_Once_Auto();
	}

	void toacamshake_btn()
	{
		if(PlayerPrefs.GetInt("cam_shake") == 0)
		{
			PlayerPrefs.SetInt("cam_shake",1);
		}
		else
		{
			PlayerPrefs.SetInt("cam_shake",0);
		}
		CheckUI_Once_Auto();
	}

	void tohpbarview_btn()
	{
		if(PlayerPrefs.GetInt("view_hp_bar") == 0)
		{
			PlayerPrefs.SetInt("view_hp_bar",1);
		}
		else
		{
			PlayerPrefs.SetInt("view_hp_bar",0);
		}
		CheckUI_Once_Auto();
	}

	void toquality_btn()
	{
		if(PlayerPrefs.GetInt("h_quality") == 0)
		{
			PlayerPrefs.SetInt("h_quality",1);
		}
		else
		{
			PlayerPrefs.SetInt("h_quality",0);
		}
		CheckUI_Once_Auto();
	}

	public void CheckUI_Once_Auto()
	{
		// Each setting treats 0 as on: here the auto-potion button turns green and its pause-menu
		// copy shows BTN_ON. Unset keys read as 0, so every option starts on.
		if(PlayerPrefs.GetInt("potion_auto") == 0)
		{
			Sprite_Btn_auto_potion.color = Color.green;
			Sprite_Btn_auto_potion_inpause.spriteName = "BTN_ON";
		}
		else
		{
			Sprite_Btn_auto_potion.color = Color.gray;
			Sprite_Btn_auto_potion_inpause.spriteName = "BTN_OFF";
		}

		if(PlayerPrefs.GetInt("cam_shake") == 0)
		{
			Sprite_Btn_Cam_Shake.spriteName  = "BTN_ON";
		}
		else
		{
			Sprite_Btn_Cam_Shake.spriteName  = "BTN_OFF";
		}

		// Besides its button, this setting also shows or hides the player HP bar object itself.
		if(PlayerPrefs.GetInt("view_hp_bar") == 0)
		{
			Sprite_Btn_playerhpbar.spriteName = "BTN_ON";
			Player_Hp_Bar_Sprite.SetActive(true);
		}
		else
		{
			Sprite_Btn_playerhpbar.spriteName = "BTN_OFF";
			Player_Hp_Bar_Sprite.SetActive(false);
		}

		// High quality switches every object in Active_H_Quality on or off together.
		if(PlayerPrefs.GetInt("h_quality") == 0)
		{
			Sprite_Btn_h_quality.spriteName = "BTN_ON";
			Effect_Glow_Ef_onoff(true);
		}
		else
		{
			Sprite_Btn_h_quality.spriteName = "BTN_OFF";
			Effect_Glow_Ef_onoff(false);
		}

	}


	void Effect_Glow_Ef_onoff(bool on_)
	{
		if(on_)
		{
			for(int a=0;a< Active_H_Quality.Length;a++)
			{
				Active_H_Quality[a].SetActive(true);
			}
		}
		else
		{
			for(int a=0;a< Active_H_Quality.Length;a++)
			{
				Active_H_Quality[a].SetActive(false);
			}
		}
	}


	void Update()
	{
		
		// INGAMESTATE runs first, so a pause made by Escape this frame already stops the tap check
		// and the clear timer below.
		INGAMESTATE();
		CheckUI();

		CheckBackBtn();

		if(Game_State == 0)
		{

			CheckRay();
			Time_Clear += Time.deltaTime;
		}
	}

	void CheckRay()
	{
		// A tap casts a 2D ray from the camera ray's origin; a Pot collider is told to break, and
		// Gold or Gem colliders start flying to the player through MagActive. Receivers lacking
		// those methods are ignored.
		if(Input.GetMouseButtonDown(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);	
			hit = Physics2D.Raycast(ray.origin, ray.direction);  
			
			if(hit.collider != null && hit.collider.tag == "Pot")
			{
				 
				hit.collider.gameObject.SendMessage("Break_Pot", SendMessageOptions.DontRequireReceiver);	
			}

			if(hit.collider != null && hit.collider.tag == "Gold")
			{
				hit.collider.gameObject.SendMessage("MagActive", SendMessageOptions.DontRequireReceiver);	
			}

			if(hit.collider != null && hit.collider.tag == "Gem")
			{
				hit.collider.gameObject.SendMessage("MagActive", SendMessageOptions.DontRequireReceiver);	
			}
			
		}
		
	}

	void CheckBackBtn()
	{
	}

	void CheckUI()
	{
		// Polled each frame from PlayerMoveScript, so the auto and 2x buttons, potion count and
		// gold label follow changes made anywhere else.
		if(PlayerMoveScript.instance.AutoMove)
		{
			Sprite_Btn_auto.color = Color.green;
			UI_AUTOUI.SetActive(true);
		}
		else
		{
			Sprite_Btn_auto.color = Color.gray;
			UI_AUTOUI.SetActive(false);
		}
		
		if(PlayerMoveScript.instance.Move2X)
		{
			Sprite_Btn_2x.color = Color.green;
		}
		else
		{
			Sprite_Btn_2x.color = Color.gray;
		}

		Label_Potion.text = string.Empty + PlayerMoveScript.instance.POTION;

		Label_GOLD.text = string.Empty + GETGOLD;
	}

	void SetUI_HP()
	{
		// Divided as floats, so 45 of 60 HP gives 0.75 instead of integer 0.
		float ratio_hp = (float)PlayerMoveScript.instance.HP / (float)PlayerMoveScript.instance.Max_HP;
		Bar_Hp.value = ratio_hp;
		Label_Hp.text = PlayerMoveScript.instance.HP + " / "+ PlayerMoveScript.instance.Max_HP;
	}


	/*
		GAMESTATE
		0 : GAME START
		1 : GAME PAUSE
		2 : GAME CLEARING FOR BEHIND
		3 : NOT USE
		4 : GAME CLEAR CHEAK UI
		
		8 : NOT USE
		9 : GAME OVER

		10: GAME CLEAR CHEAK UI
	*/


	void INGAMESTATE()
	{
		// State 3 and any unlisted value match no case and leave the panels as they were; state 4
		// turns all four panels on at once.
		switch(Game_State)
		{
		case 0 :
			UI_NORMAL.SetActive(true);
			UI_PAUSE.SetActive(false);
			UI_OVER.SetActive(false);
			UI_CLEAR.SetActive(false);

			SetUI_HP();

			if(Input.GetKeyDown(KeyCode.Escape))
			{
				topause();
			}
			break;
		case 1 :
			UI_NORMAL.SetActive(false);
			UI_PAUSE.SetActive(true);
			UI_OVER.SetActive(false);
			UI_CLEAR.SetActive(false);

			if(Input.GetKeyDown(KeyCode.Escape))
			{
				toresume();
			}
			break;
		case 2 :
			
			UI_NORMAL.SetActive(false);
			UI_PAUSE.SetActive(false);
			UI_OVER.SetActive(false);
			UI_CLEAR.SetActive(false);

			break;
		case 4 :
			
			UI_NORMAL.SetActive(true);
			UI_PAUSE.SetActive(true);
			UI_OVER.SetActive(true);
			UI_CLEAR.SetActive(true);
			
			break;
		case 8 :
		
			UI_NORMAL.SetActive(false);
			UI_PAUSE.SetActive(false);
			UI_OVER.SetActive(false);
			UI_CLEAR.SetActive(false);

			break;
		case 9 :

			UI_NORMAL.SetActive(false);
			UI_PAUSE.SetActive(false);
			UI_OVER.SetActive(true);
			UI_CLEAR.SetActive(false);



			// Game over commits only the run's gold and gem; scrolls and pupple coins are not
			// saved here. The save is reloaded first so the additions land on the current stored
			// data.
			if(Bool_GameEnd == false)
			{
				Singleton<DataManager>.Instance.LoadData();

				CheckNextBtn();

				InGameBgm.instance.OFFBGM();
				
				Singleton<DataManager>.Instance.gameData.gold += GETGOLD;
				Singleton<DataManager>.Instance.gameData.gem += GETGEM;
				
				Singleton<DataManager>.Instance.SaveData();

				Bool_GameEnd = true;

			}

			if(Input.GetKeyDown(KeyCode.Escape))
			{
				tomain();
			}
			break;
		
		case 10 :
		
			UI_NORMAL.SetActive(false);
			UI_PAUSE.SetActive(false);
			UI_OVER.SetActive(false);
			UI_CLEAR.SetActive(true);


			if(Bool_GameEnd == false)
			{
				Singleton<DataManager>.Instance.LoadData();

				// Bonus gold is GET_GOLD percent of the run's gold in integer math: 250 gold at 20
				// gives 5000 / 100 = 50. A result of 0 leaves the bonus label blank.
				int RATIO_TG = (GETGOLD * PlayerMoveScript.instance.GET_GOLD / 100);
				int RATIO_TG_EVENT = 0;
				
				if(RATIO_TG <= 0)
				{
					Label_GetGold.text = "+" + GETGOLD;
					Label_GetGold_Plus.text = string.Empty;
				}
				else
				{
					Label_GetGold.text = "+" + GETGOLD;
					Label_GetGold_Plus.text = "+" + RATIO_TG;
				}


				Label_GetGem.text = "+" + GETGEM;
				Label_GetPupple.text = "+" + GETPUPPLE;
				Label_Time_Clear.text = string.Empty + DataBaseScript.instance.SecondToTime((int)(Time_Clear));

				// While the "EVENT1" preference is 1, half the run's gold is added on top, rounded
				// down: 251 gives 125.
				if(PlayerPrefs.GetInt("EVENT1") == 1)
				{
					Ob_Event.SetActive(true);
					RATIO_TG_EVENT = (GETGOLD / 2);
					Label_GetGold_Event.text = "+" + RATIO_TG_EVENT;
				}
				else
				{
					RATIO_TG_EVENT = 0;
					Ob_Event.SetActive(false);
				}

				CheckNextBtn();

				InGameBgm.instance.OFFBGM();

				Singleton<DataManager>.Instance.gameData.Scroll_Normal += GET_SCROLL[0];
				Singleton<DataManager>.Instance.gameData.Scroll_Magic += GET_SCROLL[1];
				Singleton<DataManager>.Instance.gameData.Scroll_Rare += GET_SCROLL[2];
				Singleton<DataManager>.Instance.gameData.Scroll_Unique += GET_SCROLL[3];
				
				// The base gold is added only while the saved total is below MAX_HAVE_GOLD; the
				// bonus and event gold below are added without that check.
				if(Singleton<DataManager>.Instance.gameData.gold < DataBaseScript.instance.MAX_HAVE_GOLD)
				{
					Singleton<DataManager>.Instance.gameData.gold += GETGOLD;
				}

				Singleton<DataManager>.Instance.gameData.gem += GETGEM;

				Singleton<DataManager>.Instance.gameData.gold += RATIO_TG;
				Singleton<DataManager>.Instance.gameData.gold += RATIO_TG_EVENT;

				Singleton<DataManager>.Instance.gameData.coin_boss += GETPUPPLE;
				
				// Best clears only rise: difficulty 0 writes ClearStage, difficulties 1 and 2
				// write eventClear[1] and eventClear[2], and mode 1 writes eventClear[3] from
				// NowStage_Boss.
				switch(Mode)
				{
				case 0 :
					switch(Difficlut)
					{
					case 0:
						if(Singleton<DataManager>.Instance.gameData.ClearStage <= NowStage)
						{
							Singleton<DataManager>.Instance.gameData.ClearStage = NowStage;
						}
						break;
					case 1:
						if(Singleton<DataManager>.Instance.gameData.eventClear[1] <= NowStage)
						{
							Singleton<DataManager>.Instance.gameData.eventClear[1] = NowStage;
						}
						break;
					case 2:
						if(Singleton<DataManager>.Instance.gameData.eventClear[2] <= NowStage)
						{
							Singleton<DataManager>.Instance.gameData.eventClear[2] = NowStage;
						}
						break;
					}
					break;

				case 1 :
		
						if(Singleton<DataManager>.Instance.gameData.eventClear[3] <= NowStage_Boss)
						{
							Singleton<DataManager>.Instance.gameData.eventClear[3] = NowStage_Boss;
						}

						// A boss raid clear spends one ticket and saves it, then dims the replay
						// button if none are left.
						DataStream_DNPH.instance.Now_Ticket_BR -= 1;
						DataStream_DNPH.instance.Save_Data_Time_Ticket();

						Check_Restart_Btn_br();

					break;
				
				}

				
				CheckStar();
				

				Singleton<DataManager>.Instance.SaveData();
				
				Bool_GameEnd = true;
				
				AchievemetSet();

				// With INAPP[4] set, reward3x goes straight to reward3x_end, so the extra rewards
				// come without a video.
				if(Singleton<DataManager>.Instance.gameData.INAPP[4] != 0)
				{
					reward3x();
				}

				// Runs last, after the save, because it may load the next run's scene at once.
				tostart_auto_10x();

			}

			if(Input.GetKeyDown(KeyCode.Escape))
			{
				tomain();
			}
			break;
		
		}
		
	}

		
		
	void OnApplicationPause(bool pauseStatus) 
	{
		// Both when the app goes to the background and when it returns, a running game is put into
		// the pause state, so play never continues until the player resumes it.
		if (pauseStatus)
		{
			if (Game_State == 0)
			{
				topause();
			}
		}
		else
		{
			if (Game_State == 0)
			{
				topause();
			}
		}
	}

	void SaveData_Potion()
	{
		// Reloads the save before writing so only the potion count changes from what is stored.
		Singleton<DataManager>.Instance.LoadData();
		Singleton<DataManager>.Instance.gameData.player_potion = PlayerMoveScript.instance.POTION;
		Singleton<DataManager>.Instance.SaveData();
	}

	void CheckNextBtn()
	{
		// The next button shows only while a higher stage exists: with MaxStage 50 it hides after
		// clearing stage 50.
		if(Map_Generate.instance.MaxStage > NowStage)
		{
			UI_BTN_NEXT.SetActive(true);
		}
		else
		{
			UI_BTN_NEXT.SetActive(false);
		}

		Label_GetScroll[0].text = "+"+ GET_SCROLL[0];
		Label_GetScroll[1].text = "+"+ GET_SCROLL[1];
		Label_GetScroll[2].text = "+"+ GET_SCROLL[2];
		Label_GetScroll[3].text = "+"+ GET_SCROLL[3];

		// Reward icons with nothing gained are hidden; this method never turns one back on.
		for(int a = 0; a < 4; a++)
		{
			if(GET_SCROLL[a] <= 0)
			{
				OB_REWARD_ITEM[a].SetActive(false);
			}
		}

		if(GETGOLD <= 0)
		{
			OB_REWARD_GOLD.SetActive(false);
		}
		if(GETGEM <= 0)
		{
			OB_REWARD_GEM.SetActive(false);
		}
		if(GETPUPPLE <= 0)
		{
			OB_REWARD_PUPPLE.SetActive(false);
		}

	}

	void CheckStar()
	{
		float ratio_hp = (float)PlayerMoveScript.instance.HP / (float)PlayerMoveScript.instance.Max_HP;
		
		int persent = (int)(ratio_hp*100);

		SetStarSprite(3);
		
	}

	void SetStarSprite(int starnum)
	{
		// Sets the three star sprites for a count of 0 to 3, where a count of 1 fills only the
		// middle star; other counts leave the sprites unchanged.
		switch(starnum)
		{
		case 0 :
			Sprite_Star[0].spriteName = "star_empty";
			Sprite_Star[1].spriteName = "star_empty";
			Sprite_Star[2].spriteName = "star_empty";
			break;
		case 1 :
			Sprite_Star[0].spriteName = "star_empty";
			Sprite_Star[1].spriteName = "star_full";
			Sprite_Star[2].spriteName = "star_empty";
			break;
		case 2 :
			Sprite_Star[0].spriteName = "star_full";
			Sprite_Star[1].spriteName = "star_full";
			Sprite_Star[2].spriteName = "star_empty";
			break;
		case 3 :
			Sprite_Star[0].spriteName = "star_full";
			Sprite_Star[1].spriteName = "star_full";
			Sprite_Star[2].spriteName = "star_full";
			break;
		}
	}
	
	void topause()
	{
		EffectManager.instance.AudioPlay(0);
		// Time scale 0 freezes physics and scaled timers, Time_Clear included, until toresume.
		Time.timeScale = 0;
		Game_State = 1;
	}
	
	void tomain()
	{
		EffectManager.instance.AudioPlay(0);
		SaveData_Potion();
		FullAD_InGame_DNPH.instance.View_Ads();
		PlayerPrefs.SetInt("play10x",0);
		Application.LoadLevel("9_Loading_tolobby");

	}
	
	void toresume()
	{
		EffectManager.instance.AudioPlay(0);

		Time.timeScale = 1;
		Game_State = 0;
		

		// Resume restores 1.5 when 2x movement is on, otherwise normal speed.
		if(PlayerMoveScript.instance.Move2X)
		{
			Time.timeScale = 1.5f;
		}
		else
		{
			Time.timeScale = 1;
		}
	}

	void Check_Restart_Btn_br()
	{
		// Only changes the look; torestart_bossraid checks the ticket count again itself.
		if(DataStream_DNPH.instance.Now_Ticket_BR > 0)
		{
			Sprite_REPLAY_BR.alpha = 1;
		}
		else
		{
			Sprite_REPLAY_BR.alpha = 0.3f;
		}
	}

	void torestart_bossraid()
	{
		// Without a ticket the press does nothing.
		if(DataStream_DNPH.instance.Now_Ticket_BR > 0)
		{
			EffectManager.instance.AudioPlay(0);
			SaveData_Potion();
			FullAD_InGame_DNPH.instance.View_Ads();
			Application.LoadLevel("8_Loading_togame");
		}
	}
	void torestart()
	{
		// Unlike the other exits, this keeps play10x, so restarting does not end a 10x series.
		EffectManager.instance.AudioPlay(0);
		SaveData_Potion();
		FullAD_InGame_DNPH.instance.View_Ads();
		Application.LoadLevel("8_Loading_togame");
	}
	void torestart_10x()
	{
		EffectManager.instance.AudioPlay(0);
		SaveData_Potion();
		FullAD_InGame_DNPH.instance.View_Ads();
		// The count is set to 10. Each clear lowers it by one, and the clear that lowers it to 0
		// ends the series: ten runs in all.
		PlayerPrefs.SetInt("play10x",10);
		Application.LoadLevel("8_Loading_togame");
	}

	void tostart_auto_10x()
	{
		if(PlayerPrefs.GetInt("play10x") > 0)
		{
			PlayerPrefs.SetInt("play10x",PlayerPrefs.GetInt("play10x") - 1);
			// A boss raid series also ends once no tickets are left.
			if(Mode == 1 && DataStream_DNPH.instance.Now_Ticket_BR <= 0)
				PlayerPrefs.SetInt("play10x",0);

			// A count still above 0 after the decrement reloads the game scene with no ad; at 0
			// the player stays on the clear screen.
			if(PlayerPrefs.GetInt("play10x") > 0)
			{
				EffectManager.instance.AudioPlay(0);
				SaveData_Potion();
				Application.LoadLevel("8_Loading_togame");
			}
		}
	}

	void toshop()
	{
		EffectManager.instance.AudioPlay(0);
		SaveData_Potion();
		PlayerPrefs.SetInt("bgm",0);
		BGM_MANAGER.instance.SetBgm();
		FullAD_InGame_DNPH.instance.View_Ads();
		// Leaving for another scene sets play10x to 0, ending any 10x series.
		PlayerPrefs.SetInt("play10x",0);
		Application.LoadLevel("5_Weapon");
	}
	void topotion()
	{
		EffectManager.instance.AudioPlay(0);
		SaveData_Potion();
		PlayerPrefs.SetInt("bgm",0);
		BGM_MANAGER.instance.SetBgm();
		FullAD_InGame_DNPH.instance.View_Ads();
		PlayerPrefs.SetInt("ITEMSHOP",0);
		PlayerPrefs.SetInt("play10x",0);
		Application.LoadLevel("11_ItemShop");
	}
	void tohero()
	{
		EffectManager.instance.AudioPlay(0);
		SaveData_Potion();
		PlayerPrefs.SetInt("bgm",0);
		BGM_MANAGER.instance.SetBgm();
		FullAD_InGame_DNPH.instance.View_Ads();
		PlayerPrefs.SetInt("play10x",0);
		Application.LoadLevel("6_Character");
	}
	void toequip()
	{
		EffectManager.instance.AudioPlay(0);
		SaveData_Potion();
		PlayerPrefs.SetInt("bgm",0);
		BGM_MANAGER.instance.SetBgm();
		FullAD_InGame_DNPH.instance.View_Ads();
		PlayerPrefs.SetInt("play10x",0);
		Application.LoadLevel("5_Weapon");
	}	
	void tonext()
	{
		EffectManager.instance.AudioPlay(0);
		SaveData_Potion();
		// Awake reads this back as NowStage on the next load.
		PlayerPrefs.SetInt("Stage",NowStage + 1);
		PlayerPrefs.SetInt("play10x",0);
		Application.LoadLevel("8_Loading_togame");
	}
	void reward3x()
	{
		// Without INAPP[4] the bonus comes through a rewarded video; with it, reward3x_end runs at
		// once.
		if(Singleton<DataManager>.Instance.gameData.INAPP[4] == 0)
		{
			UnityAds_Cymelix_DNPH.instance.ViewViedeo_Reward_3x();
		}
		else
		{
			reward3x_end();
		}
	}

	public void reward3x_end()
	{
		// Adds twice the run's rewards on top of the single share already saved at clear, so the
		// labels show three times each amount. Gold is again skipped at or above MAX_HAVE_GOLD.
		Singleton<DataManager>.Instance.LoadData();
		
		if(Singleton<DataManager>.Instance.gameData.gold < DataBaseScript.instance.MAX_HAVE_GOLD)
		{
			Singleton<DataManager>.Instance.gameData.gold += GETGOLD*2;
		}
		Singleton<DataManager>.Instance.gameData.gem += GETGEM*2;
		Singleton<DataManager>.Instance.gameData.coin_boss += GETPUPPLE*2;

		Singleton<DataManager>.Instance.gameData.Scroll_Normal += GET_SCROLL[0]*2;
		Singleton<DataManager>.Instance.gameData.Scroll_Magic += GET_SCROLL[1]*2;
		Singleton<DataManager>.Instance.gameData.Scroll_Rare += GET_SCROLL[2]*2;
		Singleton<DataManager>.Instance.gameData.Scroll_Unique += GET_SCROLL[3]*2;
		
		Singleton<DataManager>.Instance.SaveData();


		// Deactivating and reactivating restarts whatever the item panel does when it is enabled.
		UI_ITEM_ACTIVE_ONOFF.SetActive(false);
		UI_ITEM_ACTIVE_ONOFF.SetActive(true);

		Label_GetGold.text = "+" + GETGOLD*3;
		Label_GetGem.text = "+" + GETGEM*3;
		Label_GetPupple.text = "+" + GETPUPPLE*3;
		Label_GetScroll[0].text = string.Empty + GET_SCROLL[0]*3;
		Label_GetScroll[1].text = string.Empty + GET_SCROLL[1]*3;
		Label_GetScroll[2].text = string.Empty + GET_SCROLL[2]*3;
		Label_GetScroll[3].text = string.Empty + GET_SCROLL[3]*3;


		Btn_reward3x.SetActive(false);
		Btn_reward3x_end.SetActive(true);

		EffectManager.instance.AudioPlay(1);
	}

	void AchievemetSet()
	{
		switch(Mode)
		{
		// Mode 0 posts NowStage to RankEnd id 0, 2 or 3 by difficulty, and floors 1, 10, 20, 30,
		// 40 and 50 unlock achievements 104 to 109 at any difficulty; mode 1 posts NowStage_Boss
		// to id 5.
		case 0 :
			switch(Difficlut)
			{
			case 0:
				SocialManager.instance.RankEnd(0,NowStage);
				break;
			case 1:
				SocialManager.instance.RankEnd(2,NowStage);
				break;
			case 2:
				SocialManager.instance.RankEnd(3,NowStage);
				break;
			}
			if(NowStage == 1)
			{
				SocialManager.instance.AchieveEnd(104);
			}
			else if(NowStage == 10)
			{
				SocialManager.instance.AchieveEnd(105);
			}
			else if(NowStage == 20)
			{
				SocialManager.instance.AchieveEnd(106);
			}
			else if(NowStage == 30)
			{
				SocialManager.instance.AchieveEnd(107);
			}
			else if(NowStage == 40)
			{
				SocialManager.instance.AchieveEnd(108);
			}
			else if(NowStage == 50)
			{
				SocialManager.instance.AchieveEnd(109);
			}
			break;

		case 1 :
			SocialManager.instance.RankEnd(5,NowStage_Boss);
			break;
		}
	}

}
