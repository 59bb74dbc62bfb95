/*
 * Runs a simple enemy: it idles until the player comes within ActiveDis, walks left, attacks when
 * told to, and on death drops gold, purple items, potions and scrolls. The spawner must send SetLv
 * first, since it scales stats by level and difficulty, records Max_HP for the HP bar and finds
 * the Player object that CheckDis reads. Attack comes from Attack_Trigger_Enemy, which turns the
 * trigger off; the ATTACK_ coroutine spawns a Bimob shot carrying DAMAGE and turns the trigger
 * back on. Bimob damages the enemy through Hit or Hit_Knockback, and DEATH stops Update and blocks
 * further hits.
 */
using UnityEngine;
using System.Collections;

public class Enemy_Normal : MonoBehaviour {

	public enum PLAYER_STATE{IDLE, ATTACK, HIT, MOVE, DEATH};	
	public PLAYER_STATE Player_state;   //Enemy's state
	
	/// <summary>
	/// When IMGTYPE is true, no Animator parameters are set, and on death the animated child is
	/// hidden instead.
	/// </summary>
	public bool IMGTYPE;
	public Animator EnemyAni;
	public SpriteRenderer Sprite_Enemy;
	
	public int LV;
	public int HP;
	/// <summary>
	/// Full HP after level scaling; SetHpBAR divides by it, so it must be set before any hit.
	/// </summary>
	private int Max_HP;
	public float AT_SPEED;
	public int DAMAGE;
	
	public float MOVE_SPEED;
	public float ActiveDis;
	
	public GameObject Hpbar_P;
	public GameObject Hpbar;
	/// <summary>
	/// Stops a second ATTACK_ from starting while one is still running.
	/// </summary>
	private bool Attacking;
	
	public GameObject AttackTrigger;
	public GameObject Bimob;
	public GameObject Bimpos;
	
	private GameObject Playerob;
	
	public int Gold_Num;
	public int Pupple_Num;
	public int ScrollPersent;
	public int ScrollPersent_2;
	public int ScrollPersent_3;
	public int ScrollPersent_4;
	public int PotionPersent;
	
	public TextMesh Label_Text;


	void Awake()  
	{
		this.Sprite_Enemy = EnemyAni.gameObject.GetComponent<SpriteRenderer>();
	}



	/// <summary>
	/// Max_HP is taken after LV_ABILITY, so the bar starts full at the scaled HP.
	/// </summary>
	void SetLv (int getlv_)
	{
		LV = getlv_;
		LV_ABILITY(LV);

		this.Max_HP = HP;
		SetHpBAR();

		Playerob = GameObject.FindGameObjectWithTag("Player");  //Find PlayerObject
		Attacking = false;
	}


	/// <summary>
	/// Scales base HP, DAMAGE and Gold_Num in place, so calling it twice compounds the scaling.
	/// Difficulty 0, base HP 100, lv 5: 100 + (int)(100*0.22*5) = 210. Difficulties 1 and 2 add 100
	/// or 250 to lv before both the label and the scaling.
	/// </summary>
	public void LV_ABILITY(int lv)
	{
		switch(PlayerPrefs.GetInt("Mode"))
		{
		case 0:   // rpg mode
		Pupple_Num = 0;
		switch(PlayerPrefs.GetInt("difficult"))
		{
		case 0:
			Label_Text.text = "LV."+lv;
			
			//HP, damage and gold increase by level
			HP = HP + (int)(HP*0.22f*lv);
			DAMAGE = DAMAGE + (int)(DAMAGE*0.22f*lv);
			Gold_Num = Gold_Num + (int)(Gold_Num*0.08f*lv);
			break;
			
		case 1:
			lv+=100;
			Label_Text.text = "LV."+lv;
			
			//HP, damage and gold increase by level
			HP = HP + (int)(HP*0.3f*lv);
			DAMAGE = DAMAGE + (int)(DAMAGE*0.28f*lv);
			Gold_Num = Gold_Num + (int)(Gold_Num*0.05f*lv);

			break;
			
		case 2:
			lv+=250;
			Label_Text.text = "LV."+lv;
			
			//HP, damage and gold increase by level
			HP = HP + (int)(HP*0.5f*lv);
			DAMAGE = DAMAGE + (int)(DAMAGE*0.5f*lv);
			Gold_Num = Gold_Num + (int)(Gold_Num*0.035f*lv);
			break;
		}
		break;
	case 1:   // SH mode
		// In SH mode, each kill also drops Stage_Boss purple items.
		Pupple_Num = PlayerPrefs.GetInt("Stage_Boss");
			
		Label_Text.text = "LV."+lv;
		
		//HP, damage and gold increase by level
		HP = HP + (int)(HP*0.3f*lv);
		DAMAGE = DAMAGE + (int)(DAMAGE*0.28f*lv);
		Gold_Num = Gold_Num + (int)(Gold_Num*0.05f*lv);

		break;
		}
	}


	// Use this for initialization
	void Start () 
	{
	}
	
	//When Monster is incame with PLAYER
	void CheckDis()
	{
		// Only checked from IDLE; once in MOVE, the enemy keeps walking whatever the distance.
		if(ActiveDis >= Vector3.Distance(Playerob.transform.position, this.transform.position))
		{
			this.Player_state = PLAYER_STATE.MOVE;
		}
	}
	
	void SetHpBAR()
	{
		// HP 50 of Max_HP 200 scales the bar to 0.25 on x.
		float tHp = ((float)HP) / ((float)Max_HP);
		Hpbar.transform.localScale = new Vector3(tHp, 1, 1);
	}
	
	void Update()
	{
		if (this.Player_state != PLAYER_STATE.DEATH)
			State_();
	}
	
	void State_()
	{
		switch(this.Player_state)
		{
		case PLAYER_STATE.IDLE:
			CheckDis();
			break;
			
		case PLAYER_STATE.MOVE:
			// Moves left in local space each frame, scaled by timeScale rather than deltaTime.
			transform.Translate(-1*this.MOVE_SPEED*Time.timeScale,0,0);
			if (!IMGTYPE) EnemyAni.SetBool("walk", true);
			
			break;
			
			
		// ATTACK holds position; ATTACK_ switches back to MOVE when it finishes.
		case PLAYER_STATE.ATTACK:
			if (!IMGTYPE) EnemyAni.SetBool("walk", false);
			
			break;
			
		case PLAYER_STATE.DEATH:
			
			break;
		}
	}
	
	
	
	void Attack()
	{
		
		if(!Attacking && this.Player_state!= PLAYER_STATE.DEATH)
		{
			Attacking = true;
			StartCoroutine("ATTACK_");
		}
	}
	
	IEnumerator ATTACK_()
	{
		Player_state = PLAYER_STATE.ATTACK;
		if (!IMGTYPE) EnemyAni.SetTrigger("attack");   //attack animation
		
		// Splits AT_SPEED into a 45% wind-up before the shot and a 55% recovery after it; AT_SPEED
		// 2 gives 0.9 s, then 1.1 s.
		float ats_1 = (0.45f*AT_SPEED);
		yield return new WaitForSeconds(ats_1);
		
		float ats_2 = (0.55f*AT_SPEED);		
		
		//create Bullet Object
		if(this.Player_state != PLAYER_STATE.DEATH)
		{
			GameObject Bimob_instan = Instantiate(Bimob, Bimpos.transform.position, transform.rotation) as GameObject;
			Bimob_instan.SendMessage("SetDamage",DAMAGE,SendMessageOptions.DontRequireReceiver);
		}
		
		yield return new WaitForSeconds(ats_2);
		
		Attacking = false;
		// Turns back on the trigger that Attack_Trigger_Enemy switched off, so the next player
		// contact can start another attack.
		AttackTrigger.SetActive(true);
		if(this.Player_state != PLAYER_STATE.DEATH)
		{
			this.Player_state = PLAYER_STATE.MOVE;
		}
		
	}
	
	void DropItems()
	{
		// Gold is capped per difficulty at 400, 600 or 800; any other difficulty value keeps 400.
		int tm = 400;
		switch(PlayerPrefs.GetInt("difficult"))
		{
		case 0:
			tm = 400;
			break;
		case 1:
			tm = 600;
			break;
		case 2:
			tm = 800;
			break;
		}
		if(Gold_Num > tm)
			Gold_Num = tm;
		
		// Gold is split into 30 to 49 pickups, or one pickup per gold below 30. 400 gold in 40
		// pieces gives 10 each; integer division drops the remainder, so 37 pieces carry 10 each,
		// 370 in all. Zero gold spawns no pickups.
		int tGoldobj = (UnityEngine.Random.Range(30,50));
		int tGoldobj_Gold = 1;
		
		if(Gold_Num < 30)
			tGoldobj = Gold_Num;
		
		if(tGoldobj > 0)
			tGoldobj_Gold = (Gold_Num/tGoldobj);
		
		if(tGoldobj_Gold<1)
			tGoldobj_Gold= 1;
		
		for(int i = 0; i< tGoldobj;i++)
		{
			Vector3 tGoldpo = new Vector3(UnityEngine.Random.Range(-0.01f,0.01f),UnityEngine.Random.Range(-0.01f,0.01f) + 0.1f,0);
			GameObject GoldOb = Instantiate(ItemManager.instance.ItemOb[0], transform.position+tGoldpo, transform.rotation) as GameObject;
			GoldOb.SendMessage("Setgold",tGoldobj_Gold,SendMessageOptions.DontRequireReceiver);
		}
		
		if(Pupple_Num > 0)
		{
			for(int i = 0; i< Pupple_Num;i++)
			{
				Vector3 tGoldpo = new Vector3(UnityEngine.Random.Range(-0.01f,0.01f),UnityEngine.Random.Range(-0.01f,0.01f) + 0.1f,0);
				GameObject GoldOb = Instantiate(ItemManager.instance.ItemOb[3], transform.position+tGoldpo, transform.rotation) as GameObject;
			}
		}
		
		// Range(1,100) gives 1..99, so a chance of 0 never drops and 99 or more always drops.
		int percent = UnityEngine.Random.Range(1, 100);
		if(percent <= this.PotionPersent)
			Instantiate(ItemManager.instance.ItemOb[1], transform.position, transform.rotation);
		
		int percent2 = UnityEngine.Random.Range(1, 100);
		// Magic find raises the chance in proportion: ScrollPersent 10 with MAGICFIND 50 becomes
		// 15. The field changes in place; the DEATH checks in Hit and Hit_Knockback keep DropItems
		// to one call per enemy.
		this.ScrollPersent += (int)(((float)ScrollPersent) * ((float)PlayerMoveScript.instance.MAGICFIND/100f));
		if(percent2 <= this.ScrollPersent)
			Instantiate(ItemManager.instance.ScrollOb[0], transform.position, transform.rotation);
		
		int percent3 = UnityEngine.Random.Range(1, 100);
		this.ScrollPersent_2 += (int)(((float)ScrollPersent_2) * ((float)PlayerMoveScript.instance.MAGICFIND/100f));
		if(percent3 <= this.ScrollPersent_2)
			Instantiate(ItemManager.instance.ScrollOb[1], transform.position, transform.rotation);
		
		int percent4 = UnityEngine.Random.Range(1, 100);
		this.ScrollPersent_3 += (int)(((float)ScrollPersent_3) * ((float)PlayerMoveScript.instance.MAGICFIND/100f));
		if(percent4 <= this.ScrollPersent_3)
			Instantiate(ItemManager.instance.ScrollOb[2], transform.position, transform.rotation);
		
		int percent5 = UnityEngine.Random.Range(1, 100);
		this.ScrollPersent_4 += (int)(((float)ScrollPersent_4) * ((float)PlayerMoveScript.instance.MAGICFIND/100f));
		if(percent5 <= this.ScrollPersent_4)
			Instantiate(ItemManager.instance.ScrollOb[3], transform.position, transform.rotation);
	}
	
	void Hit(int Damaged )
	{
		// A dead enemy takes no more hits, so two hits in the same physics step cannot kill it
		// twice or drop items again.
		if(this.Player_state == PLAYER_STATE.DEATH) return;
		this.HP -= Damaged;
		SetHpBAR();
		this.Hpbar_P.SetActive(true);
		
		if(this.HP <= 0)
		{
			
			if (!IMGTYPE) EnemyAni.SetTrigger("death");
			else this.EnemyAni.gameObject.SetActive(false);
			
			// The state is set before DropItems and Destroy, so later hits return at once.
			this.Player_state = PLAYER_STATE.DEATH;
			
			// A kinematic body and a disabled collider stop physics and further triggers for the 5
			// seconds before destruction.
			GetComponent<Rigidbody2D>().isKinematic = true;
			GetComponent<Collider2D>().enabled = false;
			
			this.Hpbar_P.SetActive(false);
			
			DropItems();
			
			Destroy( this.gameObject, 5);
			
			StartCoroutine("Sprite_Alpha");
			
			
			
		}
		else
		{
			if(this.Player_state==PLAYER_STATE.IDLE)
				Player_state = PLAYER_STATE.MOVE;
			
			StartCoroutine("Sprite_Alpha");
		}
	}
	
	
	void Hit_Knockback(int Damaged )
	{
		if(this.Player_state == PLAYER_STATE.DEATH) return;
		this.HP -= Damaged;
		SetHpBAR();
		this.Hpbar_P.SetActive(true);
		
		if(this.HP <= 0)
		{
			
			if (!IMGTYPE) EnemyAni.SetTrigger("death");
			else this.EnemyAni.gameObject.SetActive(false);
			
			this.Player_state = PLAYER_STATE.DEATH;
			
			GetComponent<Rigidbody2D>().isKinematic = true;
			GetComponent<Collider2D>().enabled = false;
			// A knockback death places the body at a fixed y.
			this.transform.position = new Vector3(transform.position.x,-0.36f,0);
			this.Hpbar_P.SetActive(false);
			
			DropItems();
			
			Destroy( this.gameObject, 5);
		}
		else
		{
			// A knockback target that survives gets a fixed push up and along +x; unlike Hit, this
			// path does not flash red.
			GetComponent<Rigidbody2D>().AddForce(new Vector2(70,70));
			
			if(this.Player_state==PLAYER_STATE.IDLE)
				this.Player_state = PLAYER_STATE.MOVE;
		}
	}
	
	IEnumerator Sprite_Alpha()
	{
		// Flashes red for 0.15 s; the check covers an EnemyAni object that has no SpriteRenderer.
		if(this.Sprite_Enemy)	Sprite_Enemy.color = Color.red;
		yield return new WaitForSeconds(0.15f);
		if(this.Sprite_Enemy)	Sprite_Enemy.color = Color.white;
	}
}
