/*
 * Checks the game rules one at a time by booting a fresh game, changing fields or prefs on live
 * objects, then stepping frames or sending messages and reading the results. Most checks go
 * through the same few helpers. FreshEnemy, Drop and Strikes spawn enemies and measure loot and HP
 * loss. ShotAtPlayer measures the damage a shot does to the player, and Clear forces the clear
 * state on a prepared save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests
{
	static Enemy_Normal FreshEnemy()
	{
		// Every call adds a new enemy built from the first prefab of the first monster class.
		return Play.Spawn(Monster_Generate.instance.MonsterClass[0].MonsterOb[0], 9, -0.36f).GetComponent<Enemy_Normal>();
	}

	[Fact]
	public void LevelAbility_ShiftsByDifficultyAndGivesPurpleOnlyInBossMode()
	{
		// Each tuple holds mode, difficulty, level, then the expected HP, damage, gold, label and
		// purple count. Level 1 is labelled LV.101 on difficulty 1 and LV.251 on difficulty 2, and
		// purple is 1 only in mode 1.
		var cases = new[] { (0, 0, 1, 48, 14, 21, "LV.1", 0), (0, 1, 1, 1252, 351, 121, "LV.101", 0), (0, 2, 1, 5060, 1518, 195, "LV.251", 0), (1, 0, 30, 400, 112, 50, "LV.30", 1) };
		foreach (var (mode, difficult, lv, hp, damage, gold, label, purple) in cases)
		{
			Play.Game("Mode", mode, "difficult", difficult, "Stage_Boss", 1);
			Enemy_Normal e = FreshEnemy();
			e.LV_ABILITY(lv);
			Assert.Equal((hp, damage, gold, label, purple), (e.HP, e.DAMAGE, e.Gold_Num, e.Label_Text.text, e.Pupple_Num));
		}
	}

	static List<Gold_mag> Drop(Enemy_Normal e)
	{
		// The coins that exist before the drop are taken out, so only the new ones are returned.
		Gold_mag[] before = Play.All<Gold_mag>();
		e.SendMessage("DropItems");
		return Play.All<Gold_mag>().Except(before).ToList();
	}

	[Fact]
	public void DropItems_GoldCapByDifficulty_CoinCount_MagicFind()
	{
		foreach (var (difficult, cap) in new[] { (0, 400), (2, 800) })
		{
			Play.Game("difficult", difficult);
			Enemy_Normal e = FreshEnemy();
			e.Gold_Num = 5000;
			List<Gold_mag> coins = Drop(e);
			// For a cap of 400 with 40 coins, each coin must hold 400 / 40 * 2 = 20; integer
			// division applies.
			Assert.InRange(coins.Count, 30, 49);
			Assert.All(coins, c => Assert.Equal(cap / coins.Count * 2, c.GoldNum));
		}
		// This runs in the last game booted by the loop, on difficulty 2.
		Enemy_Normal small = FreshEnemy();
		small.Gold_Num = 7;
		Assert.Equal(7, Drop(small).Count);
		small.Gold_Num = 0;
		Assert.Empty(Drop(small));

		int scrolls = Play.All<Item_Scroll>().Length;
		Enemy_Normal lucky = FreshEnemy();
		lucky.Gold_Num = 0;
		lucky.ScrollPersent = 50;
		lucky.ScrollPersent_2 = lucky.ScrollPersent_3 = lucky.ScrollPersent_4 = 0;
		Play.Player.MAGICFIND = 100;
		Drop(lucky);
		// With magic find 100, the scroll chance of 50 must read 100 after the drop, and exactly
		// one new scroll must appear.
		Assert.Equal(100, lucky.ScrollPersent);
		Assert.Equal(scrolls + 1, Play.All<Item_Scroll>().Length);
	}

	static int ShotAtPlayer(int damage)
	{
		int hp = Play.Player.HP;
		// The leftmost enemy's shot is spawned on the player's x, so it hits within the one frame
		// that is run.
		GameObject shot = Play.Spawn(Play.Enemies[0].Bimob, Play.Player.transform.position.x, -0.36f);
		shot.SendMessage("SetDamage", damage);
		Host.Run(1);
		return hp - Play.Player.HP;
	}

	[Fact]
	public void EnemyShot_DefenceMinimumOneAndUndead()
	{
		Play.Game();
		// With AutoMove off, the player stays under each spawned shot.
		Play.Player.AutoMove = false;
		Play.Player.DEFENSE = 25;
		// Defence 25 cuts 50 down to 33. Huge defence still lets 1 through, and UNDEAD takes
		// nothing.
		Assert.Equal(33, ShotAtPlayer(50));
		Play.Player.DEFENSE = 1000;
		Assert.Equal(1, ShotAtPlayer(1));
		Play.Player.UNDEAD = true;
		Assert.Equal(0, ShotAtPlayer(50));

		GameObject arrow = Play.Spawn(Play.Enemies.First(e => e.name == "Archer").Bimob, 3, 0);
		Host.Run(10);
		// A travel of 0.02 per frame over 10 frames puts the arrow at 2.8, checked to three
		// decimals.
		Assert.Equal(3 - 10 * 0.02f, arrow.transform.position.x, 3);
	}

	static int Strikes(Bimob hitbox, Enemy_Normal target, int times)
	{
		int hp = target.HP;
		// The hitbox's trigger handler is called directly, so no physics contact is needed.
		for (int i = 0; i < times; i++) hitbox.SendMessage("OnTriggerEnter2D", target.GetComponent<Collider2D>());
		return hp - target.HP;
	}

	[Fact]
	public void PlayerHit_CritChanceIsStrictAndItsBonusIsForOneHitOnly()
	{
		Play.Game();
		Enemy_Normal bat = Play.Enemies[0];
		// The HP is large enough that the 400 strikes below cannot kill the bat.
		bat.HP = 10000000;
		Bimob hitbox = Play.Spawn(Play.Player.Bimob, 20, 20).GetComponent<Bimob>();
		hitbox.Damage = 100;
		Play.Player.CRITICAL = 0;
		Strikes(hitbox, bat, 400);
		Assert.DoesNotContain(Play.All<DamageText>(), d => d.name == "CriticalText");

		Play.Player.CRITICAL = 100;
		Play.Player.CRITICAL_DAMAGE = 50;
		// Two hits of 100 must take 300 in total, and Damage must read 100 afterwards, so the
		// raised damage does not stay on the hitbox.
		Assert.Equal(300, Strikes(hitbox, bat, 2));
		Assert.Equal(100, hitbox.Damage);
	}

	[Fact]
	public void PlayerHit_LifeStealAndKnockback()
	{
		Play.Game();
		Play.Player.HP = 100;
		Enemy_Normal bat = Play.Enemies[0];
		Bimob hitbox = Play.Spawn(Play.Player.Bimob, 20, 20).GetComponent<Bimob>();
		hitbox.Damage = 10;
		Strikes(hitbox, bat, 1);
		// One hit of 10 must raise the player's HP from 100 to 101.
		Assert.Equal(101, Play.Player.HP);

		hitbox.BC = Bimob.BulletCase.KNOCKBACK;
		float x = bat.transform.position.x;
		Assert.Equal(10, Strikes(hitbox, bat, 1));
		Assert.Equal(Enemy_Normal.PLAYER_STATE.MOVE, bat.Player_state);
		Host.Run(10);
		Assert.True(bat.transform.position.x > x);
		Strikes(hitbox, bat, 3);
		Assert.Equal(Enemy_Normal.PLAYER_STATE.DEATH, bat.Player_state);
		int coins = Play.All<Gold_mag>().Length;
		// A hit on an enemy that is already dead must drop no more coins.
		Strikes(hitbox, bat, 1);
		Assert.Equal(coins, Play.All<Gold_mag>().Length);
		Assert.Equal(-0.36f, bat.transform.position.y, 3);
	}

	[Fact]
	public void Tables_WeaponFormula_UnknownLanguage_DuplicateId()
	{
		// Language 11 gives an empty string. Setting the pref to 6 later changes the next lookup
		// without a reboot.
		Play.Boot("Language", 11);
		Assert.Equal(40f, DataTableManager.Instance.GetWeaponData(5, 2)[0]);
		Assert.Equal("", DataTableManager.Instance.GetLanguageData(36));
		PlayerPrefs.SetInt("Language", 6);
		Assert.Equal("Ад", DataTableManager.Instance.GetLanguageData(47));
		Assert.Throws<KeyNotFoundException>(() => DataTableManager.Instance.GetLanguageData(9999));

		DataTableManager twice = new GameObject("tables").AddComponent<DataTableManager>();
		// Two rows share ID 1, so Initialize must throw ArgumentException.
		twice.csv = new TextAsset("ID,N,R,T,D,S,A,P,E\n1,a,1,0,1,1,1,1,\n1,b,1,0,1,1,1,1,");
		Assert.Throws<ArgumentException>(() => twice.SendMessage("Initialize"));
	}

	static string DecorGrade(int mode, int lv)
	{
		// The game is loaded without running a frame, so the level and pot chance are set before
		// the map is built.
		Play.Boot("Mode", mode);
		Host.LoadGame();
		Monster_Generate monsters = Play.All<Monster_Generate>()[0];
		(mode == 0 ? monsters.MonsterClass : monsters.MonsterClass_Bossraid)[0].LV = lv;
		Play.All<Map_Generate>()[0].PotPersent = 100;
		Host.Run(1);
		return string.Join(",", Play.All<Item_Pot>().Select(p => p.name).Where(n => n.StartsWith("Pot")).Distinct());
	}

	[Fact]
	public void MapDecorGrade_FollowsTheLevelThresholds_BossRaidReadsItsOwnList()
	{
		// Each threshold is checked on both sides: 9 gives Pot0, 10 gives Pot1, 19 and 20 give
		// Pot1 and Pot2, 34 and 35 give Pot2 and Pot3, and 50 gives Pot4.
		var grades = new[] { (9, 0), (10, 1), (19, 1), (20, 2), (34, 2), (35, 3), (49, 3), (50, 4) };
		foreach (var (lv, grade) in grades)
			Assert.Equal("Pot" + grade, DecorGrade(0, lv));
		Assert.Equal("Pot4", DecorGrade(1, 60));
	}

	static GameScript Clear(GameData save, params object[] prefs)
	{
		GameScript gs = Play.Game(prefs);
		// The save is written to disk before the clear, so the rewards add to it.
		Singleton<DataManager>.Instance.gameData = save;
		Singleton<DataManager>.Instance.SaveData();
		gs.GETGOLD = 250;
		GameScript.Game_State = 10;
		Host.Run(2);
		return gs;
	}

	[Fact]
	public void ClearRewards_BonusTruncationEventAndGoldCap()
	{
		GameScript gs = Clear(new GameData(), "EVENT1", 1);
		// On 250 gold with EVENT1 on, the bonus shows +50 and the event +125, and all three
		// amounts are saved.
		Assert.Equal("+50", gs.Label_GetGold_Plus.text);
		Assert.Equal("+125", gs.Label_GetGold_Event.text);
		Assert.True(gs.Ob_Event.activeSelf);
		Assert.Equal(250 + 50 + 125, Play.Saved.gold);

		gs = Play.Game();
		gs.GETGOLD = 3;
		GameScript.Game_State = 10;
		Host.Run(2);
		// With only 3 gold, the bonus label is left empty.
		Assert.Equal("", gs.Label_GetGold_Plus.text);
		Assert.False(gs.Ob_Event.activeSelf);

		Clear(new GameData { gold = 99999999 });
		Assert.Equal(99999999 + 50, Play.Saved.gold);
	}

	[Fact]
	public void ClearProgress_KeptPerDifficultyOnlyRaised_BossSpendsATicket()
	{
		Clear(new GameData(), "difficult", 1, "Stage", 3);
		// A clear on difficulty 1 must leave ClearStage at 0 and set eventClear[1] to 3.
		Assert.Equal((0, 3), (Play.Saved.ClearStage, Play.Saved.eventClear[1]));
		Clear(new GameData { ClearStage = 5 }, "Stage", 3);
		// Clearing stage 3 must not lower a saved ClearStage of 5.
		Assert.Equal(5, Play.Saved.ClearStage);

		GameScript gs = Clear(new GameData(), "Mode", 1, "Stage_Boss", 1, "Ticket_BR", 1);
		Assert.Equal(1, Play.Saved.eventClear[3]);
		Assert.Equal(0, DataStream_DNPH.instance.Now_Ticket_BR);
		Assert.Equal(0, PlayerPrefs.GetInt("Ticket_BR"));
		// Once the only ticket is spent, the boss replay button is faded to 0.3 and requests no
		// level load.
		Assert.Equal(0.3f, gs.Sprite_REPLAY_BR.alpha);
		Play.Send("GameScript", "torestart_bossraid");
		Assert.Null(Application.requestedLevel);
	}

	[Fact]
	public void PurchasedTripleReward_SkipsTheVideo()
	{
		string log = Play.Log(() => Clear(new GameData { INAPP = new[] { 0, 0, 0, 0, 1 } }));
		Assert.DoesNotContain("rewarded video", log);
		// With INAPP[4] set, no rewarded video is logged and the gold is 300 + 2 * 250 = 800.
		Assert.Equal(300 + 2 * 250, Play.Saved.gold);
	}

	[Fact]
	public void SettingsToggles_FlipBack_SliderFloor_ResumeAt15()
	{
		GameScript gs = Play.Game();
		// Each toggle is sent twice, so every pref must end back at 0 and the sprites must show
		// BTN_ON.
		foreach (string toggle in new[] { "toauto_potion", "toacamshake_btn", "tohpbarview_btn", "toquality_btn" })
		{
			Play.Send("GameScript", toggle);
			Play.Send("GameScript", toggle);
		}
		Assert.Equal(0, PlayerPrefs.GetInt("potion_auto") + PlayerPrefs.GetInt("cam_shake") + PlayerPrefs.GetInt("view_hp_bar") + PlayerPrefs.GetInt("h_quality"));
		Assert.Equal("BTN_ON", gs.Sprite_Btn_auto_potion_inpause.spriteName);
		Assert.Equal("BTN_ON", gs.Sprite_Btn_h_quality.spriteName);
		Assert.True(gs.Player_Hp_Bar_Sprite.activeSelf);

		Host.Command("slide 0");
		// A slider value of 0 is raised to 0.05 in both the pref and the slider.
		Assert.Equal(0.05f, PlayerPrefs.GetFloat("potion_float"));
		Assert.Equal(0.05f, gs.Slider_Hp_auto_portion.value);

		Play.Send("Player", "to2x");
		Play.Send("GameScript", "topause");
		Play.Send("GameScript", "toresume");
		// Resuming after a pause must restore the 1.5 time scale that to2x set.
		Assert.Equal(1.5f, Time.timeScale);
	}

	[Fact]
	public void TenTimesRepeat_TenRunsInAll_PotionsKept_BossSeriesEndsWithTheTickets()
	{
		Play.Game("play10x", 0);
		Play.Player.POTION = 7;
		Play.Send("GameScript", "torestart_10x");
		Assert.Equal(10, PlayerPrefs.GetInt("play10x"));
		Assert.Equal(7, Play.Saved.player_potion);

		GameScript gs = Play.Game("play10x", 2);
		Play.Player.POTION = 3;
		GameScript.Game_State = 10;
		Host.Run(2);
		// With 2 runs left, a clear drops the count to 1 and loads a new GameScript, and the
		// potions are saved.
		Assert.Equal(1, PlayerPrefs.GetInt("play10x"));
		Assert.NotSame(gs, GameScript.instance);
		Assert.Equal(3, Play.Saved.player_potion);

		gs = Clear(new GameData(), "play10x", 1);
		Assert.Equal(0, PlayerPrefs.GetInt("play10x"));
		// When the last run finishes, the count is 0 and the scene stays as it is.
		Assert.Same(gs, GameScript.instance);

		// In boss mode, spending the only ticket ends the series even with 5 runs left.
		gs = Clear(new GameData(), "Mode", 1, "play10x", 5, "Ticket_BR", 1);
		Assert.Equal(0, PlayerPrefs.GetInt("play10x"));
		Assert.Same(gs, GameScript.instance);
		Assert.Equal(0, DataStream_DNPH.instance.Now_Ticket_BR);
	}

	[Fact]
	public void Pot_ZeroAndHundredChances()
	{
		Play.Game();
		foreach (int chance in new[] { 0, 100 })
		{
			int gems = Play.All<Gold_mag>().Count(g => g.Type_This == 1), scrolls = Play.All<Item_Scroll>().Length;
			Item_Pot pot = Play.Spawn(Map_Generate.instance.PotOb[2], 30, 30).GetComponent<Item_Pot>();
			pot.GemPersent = pot.ScrollPersent = chance;
			pot.Break_Pot();
			// chance / 100 is 0 or 1, so exactly one gem and one scroll appear only at 100.
			Assert.Equal(gems + chance / 100, Play.All<Gold_mag>().Count(g => g.Type_This == 1));
			Assert.Equal(scrolls + chance / 100, Play.All<Item_Scroll>().Length);
		}
	}

	[Fact]
	public void FlagTouch_HoldsFiveSecondsBeforeTheClear()
	{
		Play.Game();
		Play.Player.AutoMove = false;
		Play.Spawn(Map_Generate.instance.FlagOb, Play.Player.transform.position.x, -0.36f);
		Host.Run(2);
		// Game state 8 is held through 297 frames and changes to 10 by frame 307.
		Assert.Equal(8, GameScript.Game_State);
		Host.Run(295);
		Assert.Equal(8, GameScript.Game_State);
		Host.Run(10);
		Assert.Equal(10, GameScript.Game_State);
	}
}
