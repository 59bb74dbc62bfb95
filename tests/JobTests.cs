/*
 * Each xUnit test plays one part of the game through its scenes and checks it against expected
 * numbers. Play.Boot or Play.Game starts a run from name and value pairs such as "Stage", 3, which
 * the run reads back as PlayerPrefs. Host.Run advances a given number of frames. Input.Press
 * queues a screen press or a key for the next frame. Between frames the tests read scene objects,
 * GameScript's static state, PlayerPrefs, the GameData from Play.Saved and text captured by
 * Play.Log; a destroyed object compares equal to null.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of ../shared/JOBS.md, played through the host's scene.</summary>
public class JobTests
{
	/// <summary>
	/// With Language set to 2 before boot, the tables must already be loaded: GetWeaponData(10, 3)
	/// gives {40, 0.8}, and the artifact and weapon-skill tables hold two entries each.
	/// </summary>
	[Fact]
	public void DataTables_LoadAtStartAndAnswerWeaponAndLanguage()
	{
		Play.Boot("Language", 2);
		Assert.Equal(new[] { 40f, 0.8f }, DataTableManager.Instance.GetWeaponData(10, 3));
		Assert.Equal("クリア", DataTableManager.Instance.GetLanguageData(36));
		Assert.Equal(2, DataTableManager.Instance.refArtifact.Count);
		Assert.Equal(2, DataTableManager.Instance.refWeaponSkill.Count);
	}

	[Fact]
	public void DebugPanel_ButtonsLogTheTables()
	{
		Play.Game();
		// Presses use screen y counted from the bottom, while GUI.Button counts from the top of
		// the 480-high screen, so y 430 becomes 50 and y 330 becomes 150. With releaseAfter true
		// the button is down for one frame and up for the next, so Host.Run(2) ends each tap
		// before the next one starts.
		string log = Play.Log(() =>
		{
			Input.Press(50, 430, true);
			Host.Run(2);
			Input.Press(150, 430, true);
			Host.Run(2);
			Input.Press(150, 330, true);
			Host.Run(2);
		});
		Assert.Contains("Wooden Sword", log);
		// This is the pair that GetWeaponData returned in the table test, written as the log
		// prints it, spelling included.
		Assert.Contains("dam = 40\nat_spped = 0.8", log);
		Assert.Contains("한국어", log);
	}

	[Fact]
	public void StartingARun_FillsTheLabelsFromThePrefs()
	{
		GameScript gs = Play.Game("Stage", 3, "difficult", 2, "play10x", 4);
		Assert.Equal("Dungeon 3F", gs.Label_DungeonNum.text);
		Assert.Equal("Hell", gs.Label_Difficult.text);
		Assert.Equal(Color.red, gs.Label_Difficult.color);
		Assert.Equal("(4 / 10)", gs.Label_10x.text);
		Assert.True(gs.UI_MODE_0_OB[0].activeSelf);
		Assert.False(gs.UI_MODE_1_OB[0].activeSelf);

		// A boss run switches to the mode-1 panel and a magenta dungeon color, and shows no 10x
		// count.
		gs = Play.Game("Mode", 1, "Stage_Boss", 1);
		Assert.Equal("Boss Raid 1", gs.Label_DungeonNum.text);
		Assert.Equal(Color.magenta, gs.Sprite_Dungeon_Color.color);
		Assert.Equal("", gs.Label_10x.text);
		Assert.True(gs.UI_MODE_1_OB[0].activeSelf);
	}

	/// <summary>
	/// Only direct children of ParentsOb count; objects nested deeper are left out.
	/// </summary>
	static Transform[] MapParts()
	{
		Map_Generate m = Map_Generate.instance;
		return Play.All<Transform>().Where(t => t.parent == m.ParentsOb.transform).ToArray();
	}

	[Fact]
	public void Map_LaysTilesFlagWallAndBackgrounds_AndTheHeadFollows()
	{
		Play.Game("Stage", 5);
		int size = Map_Generate.instance.MapClass[5].Map_Size;
		Transform[] parts = MapParts();
		// For a map size of 40 this expects 45 tiles, 40 / 20 = 2 backgrounds by integer division,
		// and a flag at -1.24 + 38 × 0.24 = 7.88, compared to three decimals.
		Assert.Equal(size + 5, parts.Count(t => t.name.StartsWith("Tile")));
		Assert.Equal(size / 20, parts.Count(t => t.name.StartsWith("Background")));
		Assert.Equal(-1.24f + (size - 2) * 0.24f, GameObject.FindGameObjectWithTag("Flag").transform.position.x, 3);
		Assert.Contains(parts, t => t.name.StartsWith("Pot"));
		float head = Map_Generate.instance.Sprite_Head.transform.localPosition.x;
		Host.Run(30);
		Assert.True(Map_Generate.instance.Sprite_Head.transform.localPosition.x > head);

		Play.Game("Mode", 1, "Stage_Boss", 1);
		Assert.Equal(Map_Generate.instance.MapClass_Boss[1].Map_Size + 5, MapParts().Count(t => t.name.StartsWith("Tile")));
		Assert.Contains(Play.Enemies, e => e.name == "Boss");
	}

	[Fact]
	public void Monsters_SpreadUpToTheFlagAndScaleWithLevel()
	{
		Play.Game("Stage", 4);
		Enemy_Normal[] enemies = Play.Enemies;
		float flag = GameObject.FindGameObjectWithTag("Flag").transform.position.x;
		// Stage 4 places three enemies. The first is at x = 2 and the next is (flag - 2) / 3
		// further on. The first is at level 25 with 260 HP.
		Assert.Equal(3, enemies.Length);
		Assert.Equal(2f, enemies[0].transform.position.x, 3);
		Assert.Equal((flag - 2) / 3, enemies[1].transform.position.x - enemies[0].transform.position.x, 3);
		Assert.Equal(25, enemies[0].LV);
		Assert.Equal(260, enemies[0].HP);
		Assert.Equal("LV.25", enemies[0].Label_Text.text);
	}

	[Fact]
	public void EnemyAttack_WakesWalksAndHitsThePlayer()
	{
		Play.Game();
		// With the player standing still and its attack trigger off, the bat placed one unit away
		// can only close in and strike.
		Play.Player.AutoMove = false;
		Play.Player.AttackTrigger.SetActive(false);
		Enemy_Normal bat = Play.Enemies[0];
		bat.transform.position = Play.Player.transform.position + new Vector3(1, 0, 0);
		Host.Run(2);
		Assert.Equal(Enemy_Normal.PLAYER_STATE.MOVE, bat.Player_state);
		Assert.True(bat.EnemyAni.GetBool("walk"));
		// 300 frames are 5 s at timeScale 1, since a frame lasts timeScale / 60 s.
		Host.Run(300);
		Assert.Contains("attack", bat.EnemyAni.triggers);
		Assert.True(Play.Player.HP < 200);
		Assert.Contains(Play.All<DamageText>(), d => d.name == "PlayerDamageText");
	}

	[Fact]
	public void PlayerAttack_EnemyInRangeIsStruckAgainAndAgain()
	{
		Play.Game();
		Play.Player.AutoMove = false;
		// With CRITICAL at 0, the first strike is expected to deal exactly 25, which takes the bat
		// from 48 to 23 HP. The 40 frames that follow bring the hits that kill it.
		Play.Player.CRITICAL = 0;
		Enemy_Normal bat = Play.Enemies[0];
		bat.transform.position = Play.Player.transform.position + new Vector3(0.3f, 0, 0);
		Host.Run(5);
		Assert.Contains("attack", Play.Player.PlayerAni.triggers);
		Assert.Equal(48 - 25, bat.HP);
		Assert.Contains(Play.All<DamageText>(), d => d.Label_Text.text == "25");
		Host.Run(40);
		Assert.Equal(Enemy_Normal.PLAYER_STATE.DEATH, bat.Player_state);
	}

	[Fact]
	public void EnemyDamage_FlashesThenDiesDropsAndGoes()
	{
		Play.Game();
		Play.Player.AutoMove = false;
		Enemy_Normal bat = Play.Enemies[0];
		// A 12-point hit shows the HP bar at 36 / 48 = 0.75 of its width and turns the sprite red;
		// 12 frames later it is white again.
		bat.SendMessage("Hit", 12);
		Assert.True(bat.Hpbar_P.activeSelf);
		Assert.Equal(36f / 48, bat.Hpbar.transform.localScale.x, 3);
		Assert.Equal(Color.red, bat.Sprite_Enemy.color);
		Host.Run(12);
		Assert.Equal(Color.white, bat.Sprite_Enemy.color);

		int coins = Play.All<Gold_mag>().Length;
		// The first 100-point hit kills the bat, which has 36 HP left. The second hit lands on a
		// dead bat, and the coin count rising by exactly 21 shows that only one drop is made.
		bat.SendMessage("Hit", 100);
		bat.SendMessage("Hit", 100);
		Assert.Equal(Enemy_Normal.PLAYER_STATE.DEATH, bat.Player_state);
		Assert.False(bat.Hpbar_P.activeSelf);
		Assert.Contains("death", bat.EnemyAni.triggers);
		Assert.Equal(coins + 21, Play.All<Gold_mag>().Length);
		Host.Run(301);
		Assert.True(bat == null);
	}

	[Fact]
	public void PlayerDeath_ShowsGameOverAndSavesGoldAndGemsOnce()
	{
		GameScript gs = Play.Game();
		gs.GETGOLD = 30;
		gs.GETGEM = 2;
		Play.Player.SendMessage("Hit", 500);
		Host.Run(3);
		Assert.Equal(9, GameScript.Game_State);
		Assert.True(gs.UI_OVER.activeSelf);
		Assert.Contains("death", Play.Player.PlayerAni.triggers);
		Assert.Equal(30, Play.Saved.gold);
		Assert.Equal(2, Play.Saved.gem);
	}

	[Fact]
	public void Pickups_CoinsFlyToTheBoxAndItemsArePickedUpByWalking()
	{
		GameScript gs = Play.Game();
		Play.Player.AutoMove = false;
		ItemManager items = ItemManager.instance;
		// The tapped gem counts within 30 frames while gold is still 0. Gold reaches 10, and
		// GETPUPPLE 1, only after 180 more frames.
		Play.Spawn(items.ItemOb[0], 0, 0).SendMessage("Setgold", 5);
		GameObject gem = Play.Spawn(items.ItemOb[2], 0.3f, 0);
		Play.Spawn(items.ItemOb[3], 0.6f, 0);
		Host.Run(1);
		Play.Tap(gem);
		Host.Run(30);
		Assert.Equal(1, gs.GETGEM);
		Assert.Equal(0, gs.GETGOLD);
		Host.Run(180);
		Assert.Equal(10, gs.GETGOLD);
		Assert.Equal(1, gs.GETPUPPLE);

		Vector3 at = Play.Player.transform.position;
		int potions = Play.Player.POTION;
		// These pickups are spawned on the standing player, so two frames of overlap add them
		// without any walking.
		Play.Spawn(items.ItemOb[1], at.x, at.y);
		Play.Spawn(items.ScrollOb[2], at.x, at.y);
		Host.Run(2);
		Assert.Equal(potions + 1, Play.Player.POTION);
		Assert.Equal(1, gs.GET_SCROLL[2]);
	}

	[Fact]
	public void PotsAndPets_TapOrPetBreaksThePot()
	{
		Play.Game();
		Play.Player.AutoMove = false;
		GameObject pot = Play.Spawn(Map_Generate.instance.PotOb[1], 0.5f, -0.44f);
		pot.transform.position += new Vector3(0, 0, -0.5f);
		int coins = Play.All<Gold_mag>().Length;
		Host.Run(1);
		Play.Tap(pot);
		Host.Run(2);
		Assert.True(pot == null);
		Assert.Equal(coins + 4, Play.All<Gold_mag>().Length);
		Assert.Contains(Play.All<Item_Pot>(), p => p.name == "BrokenPot1");

		// A pot dropped on Pet0's position is expected to break within three frames without a tap.
		GameObject pet = GameObject.Find("Pet0");
		GameObject second = Play.Spawn(Map_Generate.instance.PotOb[0], pet.transform.position.x, pet.transform.position.y);
		Host.Run(3);
		Assert.True(second == null);
	}

	[Fact]
	public void Moving_ButtonsWalkRightAndLeft_AutoAnd2x()
	{
		GameScript gs = Play.Game();
		Play.Send("Player", "toauto");
		Transform p = Play.Player.transform;
		float x = p.position.x;
		// A held press at x 500, right of the 800-wide screen's middle, should carry the player
		// more than 0.2 to the right. Release takes effect on the next frame, and the press at x
		// 200 goes left.
		Input.Press(500, 60);
		Host.Run(30);
		Assert.True(p.position.x > x + 0.2f);
		Assert.True(Play.Player.PlayerAni.GetBool("walk"));
		Input.Release();
		Host.Run(1);
		x = p.position.x;
		Input.Press(200, 60);
		Host.Run(30);
		Assert.True(p.position.x < x - 0.2f);
		Input.Release();
		Host.Run(2);
		Assert.False(Play.Player.PlayerAni.GetBool("walk"));

		Play.Send("Player", "toauto");
		Play.Send("Player", "to2x");
		Host.Run(1);
		// At 2x the timeScale is 1.5, so each frame advances 1.5 / 60 = 0.025 s.
		Assert.Equal(1.5f, Time.timeScale);
		Assert.Equal(Color.green, gs.Sprite_Btn_2x.color);
		Assert.Equal(Color.green, gs.Sprite_Btn_auto.color);
	}

	/// <summary>
	/// The loop runs at most 80 batches of 60 frames, 4800 frames in all, and stops once Game_State
	/// is 10. It never fails by itself, so the asserts after it catch a run that never clears.
	/// </summary>
	static void PlayToClear()
	{
		for (int i = 0; i < 80 && GameScript.Game_State != 10; i++) Host.Run(60);
	}

	[Fact]
	public void StageClear_TheFlagEndsTheRunAndTheRewardsAreSaved()
	{
		GameScript gs = Play.Game("Stage", 1);
		string log = Play.Log(PlayToClear);
		Assert.Equal(10, GameScript.Game_State);
		Assert.True(gs.UI_CLEAR.activeSelf);
		Assert.DoesNotContain(Play.Enemies, e => e.Player_state != Enemy_Normal.PLAYER_STATE.DEATH);
		Assert.True(gs.GETGOLD > 0);
		GameData save = Play.Saved;
		Assert.Equal(1, save.ClearStage);
		// The save adds 20% with integer division: 57 gold gives 57 + 1140 / 100 = 68.
		Assert.Equal(gs.GETGOLD + gs.GETGOLD * 20 / 100, save.gold);
		Assert.Equal("star_full", gs.Sprite_Star[2].spriteName);
		Assert.Contains("board 0 would get score 1", log);
		Assert.Contains("achievement 104", log);
	}

	[Fact]
	public void Pause_EscapeButtonsAndLeavingTheApp()
	{
		GameScript gs = Play.Game();
		float x = Play.Player.transform.position.x;
		// While paused the timeScale is 0, so frames last 0 s and 30 of them leave the player's x
		// unchanged.
		Input.Press(KeyCode.Escape);
		Host.Run(2);
		Assert.Equal(1, GameScript.Game_State);
		Assert.True(gs.UI_PAUSE.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Host.Run(30);
		Assert.Equal(x, Play.Player.transform.position.x, 3);
		Input.Press(KeyCode.Escape);
		Host.Run(1);
		Assert.Equal(0, GameScript.Game_State);
		Assert.Equal(1, Time.timeScale);

		Engine.ApplicationPause(true);
		Assert.Equal(1, GameScript.Game_State);
		Play.Send("GameScript", "toresume");
		Engine.ApplicationPause(false);
		Assert.Equal(1, GameScript.Game_State);
	}

	[Fact]
	public void Settings_AutoPotionIsDrunkAtTheThreshold()
	{
		GameScript gs = Play.Game("potion_auto", 0);
		// The slider stores 0.5 as potion_float. A 120-point hit leaves 80 of 200 HP, which is
		// 40%, so the one potion is drunk and HP is back at 200.
		Host.Command("slide 0.5");
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("potion_float"));
		Play.Player.POTION = 1;
		Play.Player.SendMessage("Hit", 120);
		Assert.Equal(200, Play.Player.HP);
		Assert.Equal(0, Play.Player.POTION);

		// After these four toggles, auto potion is off, so the same hit leaves the player at 80
		// HP.
		Play.Send("GameScript", "toauto_potion");
		Play.Send("GameScript", "toacamshake_btn");
		Play.Send("GameScript", "tohpbarview_btn");
		Play.Send("GameScript", "toquality_btn");
		Assert.Equal(Color.gray, gs.Sprite_Btn_auto_potion.color);
		Assert.Equal("BTN_OFF", gs.Sprite_Btn_Cam_Shake.spriteName);
		Assert.False(gs.Player_Hp_Bar_Sprite.activeSelf);
		Assert.False(gs.Active_H_Quality[0].activeSelf);
		Play.Player.POTION = 1;
		Play.Player.SendMessage("Hit", 120);
		Assert.Equal(80, Play.Player.HP);
	}

	[Fact]
	public void LeavingTheRun_SavesPotionsOffersAnAdAndAsksForTheScene()
	{
		Play.Game("play10x", 3);
		Play.Player.POTION = 4;
		string log = Play.Log(() => Play.Send("GameScript", "tomain"));
		Assert.Contains("an interstitial ad would show", log);
		Assert.Equal("9_Loading_tolobby", Application.requestedLevel);
		Assert.Equal(4, Play.Saved.player_potion);
		Assert.Equal(0, PlayerPrefs.GetInt("play10x"));
		Host.Run(1);
		Assert.True(GameScript.instance == null);

		Play.Game("Stage", 2);
		GameScript first = GameScript.instance;
		Play.Send("GameScript", "tonext");
		Host.Run(1);
		Assert.NotSame(first, GameScript.instance);
		Assert.Equal("Dungeon 3F", GameScript.instance.Label_DungeonNum.text);

		// requestedLevel keeps only the last request, so each exit is checked right after it is
		// sent.
		foreach (var exit in new[] { ("toshop", "5_Weapon"), ("topotion", "11_ItemShop"), ("tohero", "6_Character"), ("toequip", "5_Weapon"), ("torestart", "8_Loading_togame") })
		{
			Play.Send("GameScript", exit.Item1);
			Assert.Equal(exit.Item2, Application.requestedLevel);
		}
		Assert.Contains("lobby", BGM_MANAGER.instance.GetComponent<AudioSource>().played);
	}

	[Fact]
	public void TripleReward_TheVideoAddsTwiceTheRunAgain()
	{
		GameScript gs = Play.Game();
		gs.GETGOLD = 100;
		gs.GETGEM = 2;
		gs.GET_SCROLL[0] = 1;
		// Setting state 10 directly starts the clear handling without playing the stage; 100 gold
		// is saved as 120.
		GameScript.Game_State = 10;
		Host.Run(1);
		Assert.Equal(120, Play.Saved.gold);
		string log = Play.Log(() => Play.Send("GameScript", "reward3x"));
		Assert.Contains("rewarded video played", log);
		// The video adds twice the run again: 120 + 200 = 320 gold, 2 + 4 = 6 gems and 1 + 2 = 3
		// scrolls, and the label shows +300.
		Assert.Equal(320, Play.Saved.gold);
		Assert.Equal(6, Play.Saved.gem);
		Assert.Equal(3, Play.Saved.Scroll_Normal);
		Assert.Equal("+300", gs.Label_GetGold.text);
		Assert.Equal("3", gs.Label_GetScroll[0].text);
		Assert.True(gs.Btn_reward3x_end.activeSelf);
		Assert.False(gs.Btn_reward3x.activeSelf);
	}

	[Fact]
	public void Sound_PlaysUnlessEffectOff_MusicMutedByBgmOff()
	{
		Play.Game();
		EffectManager_Game.instance.PlaySFX(2);
		EffectManager2_Game.instance.PlaySFX(0);
		EffectManager.instance.AudioPlay(1);
		Assert.Contains("pickup", EffectManager_Game.instance.GetComponent<AudioSource>().played);
		Assert.Contains("skill", EffectManager2_Game.instance.GetComponent<AudioSource>().played);
		Assert.Contains("reward", EffectManager.instance.GetComponent<AudioSource>().played);
		Assert.Contains("stage", InGameBgm.instance.thisaudio.played);
		Assert.False(InGameBgm.instance.thisaudio.mute);
		Assert.False(Play.Spawn(EffectManager_Game.instance.Effectob[0], 0, 0).GetComponent<AudioSource>().mute);

		// With effectoff and bgmoff set, the same calls play nothing and a newly spawned effect
		// starts muted.
		Play.Game("effectoff", 1, "bgmoff", 1);
		EffectManager_Game.instance.PlaySFX(2);
		EffectManager.instance.AudioPlay(1);
		BGM_MANAGER.instance.SetBgm();
		Assert.Empty(EffectManager_Game.instance.GetComponent<AudioSource>().played);
		Assert.Empty(EffectManager.instance.GetComponent<AudioSource>().played);
		Assert.True(InGameBgm.instance.thisaudio.mute);
		Assert.True(BGM_MANAGER.instance.GetComponent<AudioSource>().mute);
		Assert.True(Play.Spawn(EffectManager_Game.instance.Effectob[0], 0, 0).GetComponent<AudioSource>().mute);
	}

	[Fact]
	public void Effects_RemoveThemselvesOnTime_TheTornadoTurns()
	{
		Play.Game();
		GameObject[] fx = EffectManager_Game.instance.Effectob;
		GameObject des = Play.Spawn(fx[0], 0, 0), dead = Play.Spawn(fx[1], 0, 0), tornado = Play.Spawn(fx[2], 1, 0);
		// The hitbox is gone after 25 frames while the three effects remain, and the tornado has
		// moved off x 1; by 35 frames all of them are gone.
		GameObject hitbox = Play.Spawn(Play.Player.Bimob, 5, 5);
		Host.Run(25);
		Assert.True(des && dead && tornado);
		Assert.True(hitbox == null);
		Assert.NotEqual(1f, tornado.transform.position.x, 3);
		Host.Run(10);
		Assert.True(des == null && dead == null && tornado == null);
	}
}
