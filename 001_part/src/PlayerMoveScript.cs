using UnityEngine;
using System.Collections;

/// <summary>
/// The player: walks by itself or by the on-screen buttons, strikes when its AttackTrigger meets an
/// enemy, and takes the hits and pickups that other scripts send it.
/// </summary>
public class PlayerMoveScript : MonoBehaviour {

	public static PlayerMoveScript instance;

	public int HP;
	public int Max_HP;
	public float MOVE_SPEED;
	public float AT_SPEED;
	public int DAMAGE;

	public int CRITICAL;
	public int CRITICAL_DAMAGE;
	public int LIFE_STEAL;
	public int DEFENSE;
	public int MAGICFIND;
	public int GET_GOLD;
	public bool UNDEAD;

	public int POTION;

	public bool AutoMove;
	public bool Move2X;
	public bool Skilling;

	public Animator PlayerAni;

	public GameObject AttackTrigger;
	public GameObject Bimob;
	public GameObject Bimpos;

	private bool Attacking;

	void Awake()
	{
		instance = this;
		HP = Max_HP;
	}

	void Start ()
	{
		POTION = Singleton<DataManager>.Instance.gameData.player_potion;
		Attacking = false;
	}

	void Update ()
	{
		if(GameScript.Game_State == 0)
		{
			if(AutoMove)
			{
				if(Attacking)
				{
					moveout();
				}
				else
				{
					rightmove();
				}
			}
		}
	}

	public void rightmove()
	{
		transform.Translate(this.MOVE_SPEED*Time.timeScale,0,0);
		PlayerAni.SetBool("walk", true);
	}

	public void leftmove()
	{
		transform.Translate(-1*this.MOVE_SPEED*Time.timeScale,0,0);
		PlayerAni.SetBool("walk", true);
	}

	public void moveout()
	{
		PlayerAni.SetBool("walk", false);
	}

	public void fire()
	{
		StartCoroutine("ATTACK_");
	}

	IEnumerator ATTACK_()
	{
		Attacking = true;
		PlayerAni.SetTrigger("attack");

		// As with the enemies, no strike comes from a dead player.
		if(this.HP > 0)
		{
			GameObject Bimob_instan = Instantiate(Bimob, Bimpos.transform.position, transform.rotation) as GameObject;
			Bimob_instan.SendMessage("SetDamage",DAMAGE,SendMessageOptions.DontRequireReceiver);
		}

		yield return new WaitForSeconds(AT_SPEED);

		Attacking = false;
		// Attack_Trigger switched itself off after this shot.
		AttackTrigger.SetActive(true);
	}

	void Hit(int Damaged)
	{
		HP -= Damaged;

		// "potion_auto" 0 is on; one potion fills HP once it falls to the "potion_float" ratio.
		if(PlayerPrefs.GetInt("potion_auto") == 0 && POTION > 0)
		{
			if((float)HP / (float)Max_HP <= PlayerPrefs.GetFloat("potion_float"))
			{
				POTION -= 1;
				HP = Max_HP;
			}
		}

		if(HP <= 0)
		{
			HP = 0;
			PlayerAni.SetTrigger("death");
			GameScript.Game_State = 9;
		}
	}

	public void Skill_Heal(int heal)
	{
		HP += heal;
		if(HP > Max_HP)
		{
			HP = Max_HP;
		}
	}

	void GetPotion()
	{
		POTION += 1;
	}

	void GetScroll(int rare)
	{
		GameScript.instance.GET_SCROLL[rare] += 1;
	}

	void toauto()
	{
		AutoMove = !AutoMove;
	}

	void to2x()
	{
		Move2X = !Move2X;
		// As toresume does, the speed-up is 1.5x.
		if(Move2X)
		{
			Time.timeScale = 1.5f;
		}
		else
		{
			Time.timeScale = 1;
		}
	}
}
