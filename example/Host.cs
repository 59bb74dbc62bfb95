// The console host: it plays Unity's part. It builds in code what the scenes would hold (objects with their
// components and inspector values; the art is blank), runs frames on the engine stand-in, feeds typed input and
// prints what the screen would show. The rules of the game are all in 001_part and 002_part.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Host keeps no state of its own: what it builds lives in Engine's object list and in the scripts'
/// static instance fields, so Boot has to run before LoadGame, Command or Show; Show reads
/// DataStream_DNPH.instance, which only Boot creates.
/// </summary>
public static class Host
{
	/// <summary>Starts afresh: the managers that outlive scenes, made once and started before any game scene.</summary>
	public static void Boot()
	{
		// Reset destroys every object, kept managers included, and zeroes time, input and any
		// requested scene, so a second Boot starts from nothing instead of adding a second set of
		// managers.
		Engine.Reset();
		// The singleton's constructor already loads on first use; this call also makes a later
		// Boot read whatever save was written since.
		Singleton<DataManager>.Instance.LoadData();
		// LoadScene holds every Awake until this lambda returns, so each manager's static instance
		// is assigned only after all of them exist with their values set below.
		Engine.LoadScene(() =>
		{
			// A missing table file throws out of Boot, since nothing here catches it.
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			Add<DataTableManager>(Kept("DataTableManager"), d =>
			{
				d.csv = new TextAsset(File.ReadAllText(Path.Combine(dir, "Weapon.csv")));
				d.csv_Language = new TextAsset(File.ReadAllText(Path.Combine(dir, "Language.csv")));
				d.csv_Artifact = new TextAsset(File.ReadAllText(Path.Combine(dir, "Artifact.csv")));
				d.csv_Weapon_Skill = new TextAsset(File.ReadAllText(Path.Combine(dir, "Weapon_Skill.csv")));
			});
			GameObject em = Kept("EffectManager");
			Add<AudioSource>(em);
			Add<EffectManager>(em, e =>
			{
				e.SFXOb = Clips("button", "reward");
				// The order fixes the index in OB_DAMAGETEXT: 0 DamageText, 1 CriticalText, 2
				// HealText, 3 PlayerDamageText.
				e.OB_DAMAGETEXT = new[] { "DamageText", "CriticalText", "HealText", "PlayerDamageText" }.Select(n =>
				{
					GameObject p = Engine.Prefab(n);
					// Engine.Clear removes the scene's prefabs too unless their root is kept, and
					// these must outlive game scenes along with EffectManager.
					UnityEngine.Object.DontDestroyOnLoad(p);
					TextMesh tm = Add<TextMesh>(p);
					Add<DamageText>(p, t => t.Label_Text = tm);
					Add<Des_Second>(p, d => d.Des_Time = 0.6f);
					return p;
				}).ToArray();
			});
			Add<FrameManager>(Kept("FrameManager"), f => f.FrameRate = 60);
			Add<DataBaseScript>(Kept("DataBaseScript"), d => d.MAX_HAVE_GOLD = 99999999);
			// Only a default: DataStream_DNPH's Awake replaces it with the saved "Ticket_BR" pref
			// when one exists.
			Add<DataStream_DNPH>(Kept("DataStream_DNPH"), d => d.Now_Ticket_BR = 5);
			GameObject bgm = Kept("BGM_MANAGER");
			Add<AudioSource>(bgm);
			// SetBgm indexes this by the "bgm" pref: 0 plays "lobby", 1 plays "shop", any other
			// value is outside the array.
			Add<BGM_MANAGER>(bgm, b => b.BGM = Clips("lobby", "shop"));
			Add<SocialManager>(Kept("SocialManager"));
			Add<FullAD_InGame_DNPH>(Kept("FullAD_InGame_DNPH"));
			Add<UnityAds_Cymelix_DNPH>(Kept("UnityAds_Cymelix_DNPH"));
		});
		// One frame at once runs Start on every kept manager before any game scene is built.
		Engine.Frame();
	}

	/// <summary>The game scene, read from the prefs as they are now.</summary>
	public static void LoadGame()
	{
		// The previous game scene and its prefabs go while kept managers stay, so loading twice
		// leaves one player and one GameScript.
		Engine.Clear();
		Engine.LoadScene(BuildGame);
	}

	static void BuildGame()
	{
		GameObject ui = Obj("GameScript");
		GameScript gs = Add<GameScript>(ui);
		// Each public GameScript field typed GameObject or a MonoBehaviour, or an array of one,
		// gets a fresh child of "GameScript" named after the field; fields of other types keep
		// what GameScript gives them.
		foreach (FieldInfo f in typeof(GameScript).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (t != typeof(GameObject) && !typeof(MonoBehaviour).IsAssignableFrom(t)) continue;
			if (!f.FieldType.IsArray) { f.SetValue(gs, Widget(f.Name, t, ui)); continue; }
			Array a = (Array)f.GetValue(gs);
			// An array GameScript leaves null or empty gets 3 slots for Sprite_Star, 4 for
			// OB_REWARD_ITEM and 1 otherwise; an array that already has a length keeps it and
			// every slot is replaced, named field plus index, e.g. Sprite_Star0 to Sprite_Star2.
			if (a == null || a.Length == 0) a = Array.CreateInstance(t, f.Name == "Sprite_Star" ? 3 : f.Name == "OB_REWARD_ITEM" ? 4 : 1);
			for (int i = 0; i < a.Length; i++) a.SetValue(Widget(f.Name + i, t, ui), i);
			f.SetValue(gs, a);
		}
		// Starts hidden, so Show, which lists only active widgets, leaves it out until a script
		// turns it on.
		gs.Btn_reward3x_end.SetActive(false);

		GameObject items = Obj("ItemManager");
		Add<ItemManager>(items, m =>
		{
			// Index 0 is the gold coin (tag Gold, type 0, the only one with Item_Gold), 1 the
			// potion, 2 the gem (type 1, so Gem_true), 3 the purple coin, also tagged Gold, type
			// 2.
			m.ItemOb = new[] { Coin("Gold", "Gold", 0, true), Pickup<Item_Potion>("Potion"), Coin("Gem", "Gem", 1, false), Coin("Purple", "Gold", 2, false) };
			// Each scroll's index equals its Scroll_Rare, 0 to 3.
			m.ScrollOb = Enumerable.Range(0, 4).Select(i => { GameObject s = Pickup<Item_Scroll>("Scroll" + i); s.GetComponent<Item_Scroll>().Scroll_Rare = i; return s; }).ToArray();
		});

		GameObject fx = Obj("EffectManager_Game");
		Add<AudioSource>(fx);
		Add<EffectManager_Game>(fx, e =>
		{
			e.SFXOb = Clips("hit", "coin", "pickup");
			e.Skillob = e.S_Skillob = new GameObject[0];
			e.Effectob = Enumerable.Range(0, 8).Select(i =>
			{
				GameObject p = Engine.Prefab("Effect" + i);
				Add<AudioSource>(p);
				Add<EFFECT_GAME>(p);
				// Effects with i % 3 == 1 (1, 4, 7) end through BL_DeadTime, the rest through
				// Des_Second, each after 0.5 s; 2 and 5 also spin about the z axis.
				if (i % 3 == 1) Add<BL_DeadTime>(p, b => b.deadTime = 0.5f);
				else Add<Des_Second>(p, d => d.Des_Time = 0.5f);
				if (i % 3 == 2) Add<RotateTornado>(p, r => { r.speed = 90; r.pivot = new Vector3(0, 0, 1); });
				return p;
			}).ToArray();
		});
		GameObject fx2 = Obj("EffectManager2_Game");
		Add<AudioSource>(fx2);
		Add<EffectManager2_Game>(fx2, e => e.SFXOb2 = Clips("skill"));
		GameObject music = Obj("InGameBgm");
		AudioSource track = Add<AudioSource>(music, a => a.clip = new AudioClip("stage"));
		// Having both InGameBgm and a clip is what makes Show report this track and its mute
		// state.
		Add<InGameBgm>(music, b => b.thisaudio = track);

		BuildPlayer();

		Add<Monster_Generate>(Obj("Monster_Generate"), m =>
		{
			// Arguments are HP, damage, gold and ranged: Bat 40, 12, 20; Archer 30, 10, 25 at
			// range; Boss 300, 20, 200.
			GameObject bat = Enemy("Bat", 40, 12, 20, false), archer = Enemy("Archer", 30, 10, 25, true), boss = Enemy("Boss", 300, 20, 200, false);
			m.MonsterClass = Enumerable.Range(0, 6).Select(i => new Monster_Generate.StageMonster
			{ StageName = "F" + i, LV = new[] { 1, 1, 5, 12, 25, 40 }[i], MonsterOb = i % 2 == 0 ? new[] { bat, archer, bat } : new[] { bat, bat, archer, bat } }).ToArray();
			// Two raid stages, level 30 and 60, each a bat then the boss.
			m.MonsterClass_Bossraid = new[] { 30, 60 }.Select(lv => new Monster_Generate.StageMonster { StageName = "Raid", LV = lv, MonsterOb = new[] { bat, boss } }).ToArray();
		});
		GameObject flag = Engine.Prefab("Flag");
		// Tagged so Show lists it once it is placed in the map.
		flag.tag = "Flag";
		Box(flag, 0.1f, 0.5f);
		Add<Map_Generate>(Obj("Map_Generate"), m =>
		{
			m.MaxStage = 5;
			m.PotPersent = 20;
			m.LentonPersent = 10;
			m.TileOb = new[] { Engine.Prefab("Tile0"), Engine.Prefab("Tile1") };
			m.BgOb = new[] { Engine.Prefab("Background0"), Engine.Prefab("Background1") };
			m.FlagOb = flag;
			m.ParentsOb = Obj("Map");
			m.PotOb = Enumerable.Range(0, 5).Select(Pot).ToArray();
			m.LentonOb = Enumerable.Range(0, 5).Select(i => Engine.Prefab("Lantern" + i)).ToArray();
			// Floor i is 26 + 2i long, so F0 is 26 and F5 is 36; tile and background types
			// alternate 0 and 1, and the raid maps are 24 and 30 long, both type 1.
			m.MapClass = Enumerable.Range(0, 6).Select(i => new Map_Generate.StageMap { Map_Name = "F" + i, Map_Size = 26 + 2 * i, Map_TileType = i % 2, Map_BgType = i % 2 }).ToArray();
			m.MapClass_Boss = new[] { 24, 30 }.Select(s => new Map_Generate.StageMap { Map_Name = "Raid", Map_Size = s, Map_TileType = 1, Map_BgType = 1 }).ToArray();
			m.Sprite_Head = Obj("Sprite_Head", ui);
		});

		Add<MobileControll_Move>(Obj("MobileControll_Move"), c => { c.IMG_RIGHT = new Texture2D(); c.IMG_LEFT = new Texture2D(); });
		Add<Test>(Obj("Test"));
	}

	static void BuildPlayer()
	{
		GameObject player = Obj("Player", null, -1f, -0.36f, "Player");
		Box(player, 0.2f, 0.3f);
		Add<PlayerEndCollider>(player);
		Animator ani = Add<Animator>(Obj("PlayerAni", player));
		GameObject trigger = Obj("AttackTrigger", player, 0.25f);
		Box(trigger, 0.3f, 0.3f);
		Add<Attack_Trigger>(trigger);
		GameObject hitbox = Engine.Prefab("PlayerHitBox");
		// The melee hit: a NORMAL bullet lasting 0.2 s, its box the size of the attack trigger,
		// fired from Bimpos, 0.25 ahead like the trigger.
		Add<Bimob>(hitbox, b => { b.BC = Bimob.BulletCase.NORMAL; b.Destime = 0.2f; b.Attack_Player_Melee = true; b.Collider_This = Box(hitbox, 0.3f, 0.3f); });
		GameObject pets = Obj("Set_Petob", player);
		Add<Set_Petob>(pets, s => s.ob_pet = Enumerable.Range(0, 2).Select(i =>
		{
			GameObject pet = Obj("Pet" + i, pets, 0.12f, -0.08f);
			Box(pet, 0.1f, 0.1f);
			Add<Pet_PotBreaker>(pet);
			return pet;
		}).ToArray());
		GameObject box = Obj("GoldFormPos", player, -0.6f, 0.9f, "Itembox");
		Box(box, 0.1f, 0.1f);
		Add<AudioSource>(box);
		Add<Item_Box>(box, b => b.SFX_GETCOIN = new AudioClip("coin"));
		// As the player's child, 0.8 ahead, the camera follows it; Camera.main finds it by the
		// MainCamera tag and Show measures screen positions against it.
		Add<Camera>(Obj("Main Camera", player, 0.8f, 0.3f, "MainCamera"));
		// These values are set before PlayerMoveScript's Awake, which the scene load holds back,
		// so Awake copies Max_HP into HP and the player starts at 200 of 200.
		Add<PlayerMoveScript>(player, p =>
		{
			// rightmove moves MOVE_SPEED times Time.timeScale per frame: at 60 frames a second 0.6
			// units a second, 0.9 under to2x's 1.5.
			p.Max_HP = 200; p.MOVE_SPEED = 0.01f; p.AT_SPEED = 0.5f; p.DAMAGE = 25;
			p.CRITICAL = 10; p.CRITICAL_DAMAGE = 50; p.LIFE_STEAL = 1; p.DEFENSE = 5; p.MAGICFIND = 10; p.GET_GOLD = 20;
			p.AutoMove = true; p.PlayerAni = ani; p.AttackTrigger = trigger; p.Bimob = hitbox; p.Bimpos = Obj("Bimpos", player, 0.25f);
		});
	}

	static GameObject Enemy(string name, int hp, int damage, int gold, bool ranged)
	{
		GameObject e = Engine.Prefab(name);
		e.tag = "Enemy";
		Box(e, 0.2f, 0.3f);
		Add<Rigidbody2D>(e);
		GameObject ani = Obj("EnemyAni", e);
		Add<SpriteRenderer>(ani);
		GameObject bar = Obj("Hpbar_P", e, 0, 0.25f);
		bar.SetActive(false);
		// The trigger lies to the enemy's left: a ranged one spans 0.8 centred at -0.6, from -1.0
		// to -0.2; a melee one only 0.15 around -0.2.
		GameObject trigger = Obj("AttackTrigger", e, ranged ? -0.6f : -0.2f);
		Box(trigger, ranged ? 0.8f : 0.15f, 0.3f);
		Add<Attack_Trigger_Enemy>(trigger, a => a.P_Ob = e);
		GameObject shot = Engine.Prefab(name + "Shot");
		Add<Bimob>(shot, b => { b.BC = ranged ? Bimob.BulletCase.ENEMY_RANGE : Bimob.BulletCase.ENEMY_NORMAL; b.Speed = -0.02f; b.Destime = ranged ? 1.5f : 0.3f; b.Collider_This = Box(shot, 0.2f, 0.3f); });
		Add<Enemy_Normal>(e, n =>
		{
			n.EnemyAni = Add<Animator>(ani); n.Hpbar_P = bar; n.Hpbar = Obj("Hpbar", bar); n.AttackTrigger = trigger;
			n.Bimob = shot; n.Bimpos = Obj("Bimpos", e, -0.2f); n.Label_Text = Add<TextMesh>(Obj("LV", e, 0, 0.35f));
			n.HP = hp; n.DAMAGE = damage; n.Gold_Num = gold; n.AT_SPEED = 1.5f; n.MOVE_SPEED = 0.004f; n.ActiveDis = 1.2f;
			n.ScrollPersent = 10; n.ScrollPersent_2 = 5; n.ScrollPersent_3 = 3; n.ScrollPersent_4 = 1; n.PotionPersent = 15;
		});
		return e;
	}

	static GameObject Pot(int grade)
	{
		GameObject shard = Engine.Prefab("BrokenPot" + grade);
		shard.tag = "Pot";
		Box(shard, 0.15f, 0.15f);
		// Grade is capped at 3, so pots 0 to 4 get 0, 1, 2, 3, 3; the shard is worth 1 gold and
		// marked to destroy itself.
		Add<Item_Pot>(shard, p => { p.Grade = Math.Min(grade, 3); p.GetGold = 1; p.DestoryThis = true; });
		GameObject pot = Engine.Prefab("Pot" + grade);
		pot.tag = "Pot";
		Box(pot, 0.15f, 0.15f);
		// A whole pot of grade g gives 3 + g gold, e.g. 7 for Pot4, with gem and scroll percents
		// of 10 and its shard as NextPot.
		Add<Item_Pot>(pot, p => { p.Grade = Math.Min(grade, 3); p.GetGold = 3 + grade; p.GemPersent = 10; p.ScrollPersent = 10; p.NextPot = shard; });
		return pot;
	}

	static GameObject Coin(string name, string tag, int type, bool gold)
	{
		GameObject c = Engine.Prefab(name);
		c.tag = tag;
		Box(c, 0.06f, 0.06f);
		Add<Rigidbody2D>(c);
		// Only type 1 counts as a gem; every coin is worth 1.
		Add<Gold_mag>(c, g => { g.Type_This = type; g.Gem_true = type == 1; g.GoldNum = 1; });
		if (gold) Add<Item_Gold>(c);
		return c;
	}

	static GameObject Pickup<T>(string name) where T : MonoBehaviour, new()
	{
		GameObject p = Engine.Prefab(name);
		Box(p, 0.1f, 0.1f);
		Add<T>(p);
		return p;
	}

	static object Widget(string name, Type t, GameObject parent)
	{
		GameObject g = Obj(name, parent);
		// For a component type known only at run time, the generic AddComponent<T>() is bound to t
		// by reflection and invoked on the new object.
		return t == typeof(GameObject) ? g : typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(t).Invoke(g, null);
	}

	static AudioClip[] Clips(params string[] names) { return names.Select(n => new AudioClip(n)).ToArray(); }

	static GameObject Kept(string name)
	{
		GameObject g = Obj(name);
		// Engine.Clear skips every object whose root is marked this way.
		UnityEngine.Object.DontDestroyOnLoad(g);
		return g;
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null)
	{
		GameObject g = new GameObject(name);
		if (tag != null) g.tag = tag;
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	static T Add<T>(GameObject g, Action<T> set = null) where T : Component, new()
	{
		T c = g.AddComponent<T>();
		// The setter runs right after the add; during a scene build, that is before Awake.
		set?.Invoke(c);
		return c;
	}

	static Collider2D Box(GameObject g, float w, float h) { return Add<Collider2D>(g, c => c.size = new Vector2(w, h)); }

	/// <summary>Plays frames; after a frame that asked for a scene, switches to it.</summary>
	public static void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Engine.Frame();
			// The request is read after a whole frame and cleared before acting, so it switches
			// scene once, between frames.
			string level = Application.requestedLevel;
			if (level == null) continue;
			Application.requestedLevel = null;
			// Only the game scene can be rebuilt; after any other request later frames run only
			// the kept managers.
			if (level == "8_Loading_togame")
			{
				Console.WriteLine("[host] loading the game scene again");
				LoadGame();
			}
			else
			{
				Console.WriteLine("[host] scene " + level + " was asked for; it is not part of this project, the game scene is unloaded");
				Engine.Clear();
			}
		}
	}

	/// <summary>Carries out one command line; an unknown or malformed one is said and skipped.</summary>
	public static void Command(string line)
	{
		// A null separator splits on any whitespace; an empty line or one starting with # is
		// ignored silently.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		// Caught: a missing word (IndexOutOfRange), an unparsable number (Format), a name KeyCode
		// lacks (Argument).
		try
		{
			switch (w[0])
			{
			// Only int prefs; the float "potion_float" is set through slide.
			case "pref": PlayerPrefs.SetInt(w[1], int.Parse(w[2])); return;
			case "load": LoadGame(); return;
			case "run": Run(int.Parse(w[1])); return;
			case "tap": Input.Press(float.Parse(w[1]), float.Parse(w[2]), true); return;
			case "hold": Input.Press(float.Parse(w[1]), float.Parse(w[2])); return;
			case "release": Input.Release(); return;
			case "key": Input.Press(Enum.Parse<KeyCode>(w[1])); return;
			case "leave": Engine.ApplicationPause(true); return;
			case "return": Engine.ApplicationPause(false); return;
			case "slide":
				// Sets the slider, then sends the message its change would bring so GameScript
				// reads the new value.
				GameScript.instance.Slider_Hp_auto_portion.value = float.Parse(w[1]);
				GameScript.instance.SendMessage("Change_Auto_Portion_Bar");
				return;
			case "send":
				GameObject target = GameObject.Find(w[1]);
				// With a fourth word, that number is passed as the message's int argument.
				if (target == null) Console.WriteLine("[host] no object " + w[1]);
				else if (w.Length > 3) target.SendMessage(w[2], int.Parse(w[3]));
				else target.SendMessage(w[2]);
				return;
			case "show": Console.Write(Show()); return;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			Console.WriteLine("[host] bad command: " + line);
			return;
		}
		// Reached only when no case matched, since every case returns.
		Console.WriteLine("[host] unknown command: " + line);
	}

	/// <summary>The screen as text.</summary>
	public static string Show()
	{
		StringBuilder s = new StringBuilder();
		GameData d = Singleton<DataManager>.Instance.gameData;
		s.AppendLine("save: gold " + d.gold + ", gem " + d.gem + ", purple " + d.coin_boss + ", scrolls " + d.Scroll_Normal + "/" + d.Scroll_Magic + "/" + d.Scroll_Rare + "/" + d.Scroll_Unique
			+ ", cleared " + d.ClearStage + "/" + d.eventClear[1] + "/" + d.eventClear[2] + " boss " + d.eventClear[3] + ", potions " + d.player_potion + "; boss tickets " + DataStream_DNPH.instance.Now_Ticket_BR);
		GameScript gs = GameScript.instance;
		// Without a GameScript instance only the save line is returned.
		if (gs == null) return s.AppendLine("no game scene").ToString();
		PlayerMoveScript p = PlayerMoveScript.instance;
		s.AppendLine("Game_State " + GameScript.Game_State + ", HP " + p.HP + "/" + p.Max_HP + ", potions " + p.POTION + ", run: gold " + gs.GETGOLD + ", gems " + gs.GETGEM
			+ ", purple " + gs.GETPUPPLE + ", scrolls " + string.Join("/", gs.GET_SCROLL.Take(4)) + ", auto " + p.AutoMove + ", 2x " + p.Move2X);
		// Labels print when active with non-empty text, sprites whenever active; arrays are read
		// element by element.
		foreach (FieldInfo f in typeof(GameScript).GetFields())
			foreach (object w in f.GetValue(gs) is Array a ? a : new[] { f.GetValue(gs) })
				if (w is UILabel l && l.gameObject.activeInHierarchy && l.text != "") s.AppendLine("  " + l.name + ": \"" + l.text + "\" " + l.color);
				else if (w is UISprite i && i.gameObject.activeInHierarchy) s.AppendLine("  " + i.name + ": sprite \"" + i.spriteName + "\" " + i.color + " alpha " + i.alpha);
		s.AppendLine("  panels: " + string.Join(" ", new[] { gs.UI_NORMAL, gs.UI_PAUSE, gs.UI_OVER, gs.UI_CLEAR }.Where(g => g.activeSelf).Select(g => g.name)));
		foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType<AudioSource>())
		{
			bool music = (a.GetComponent<InGameBgm>() || a.GetComponent<BGM_MANAGER>()) && a.clip != null;
			// Sounds played since the last Show, grouped with counts such as "hit x3 coin x1"; a
			// music source adds its clip and mute state.
			if (a.played.Count > 0 || music) s.AppendLine("  sound " + a.name + ": " + string.Join(" ", a.played.GroupBy(n => n).Select(n => n.Key + " x" + n.Count()))
				+ (music ? " (music " + a.clip.name + (a.mute ? ", muted)" : ", on)") : ""));
			// Clearing makes the next Show report only newer sounds.
			a.played.Clear();
		}
		foreach (string tag in new[] { "Player", "Enemy", "Pot", "Gold", "Gem", "Flag" })
			foreach (GameObject g in GameObject.FindGameObjectsWithTag(tag))
			{
				// Positions are relative to the camera under the player, so a still object's
				// numbers shift as the player walks.
				Vector3 at = Camera.main.WorldToScreenPoint(g.transform.position);
				s.AppendLine("  " + tag + " " + g.name + " at (" + (int)at.x + ", " + (int)at.y + ")" + (g.GetComponent<Enemy_Normal>() is Enemy_Normal e ? " HP " + e.HP : ""));
			}
		return s.ToString();
	}
}
