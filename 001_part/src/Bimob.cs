/*
 * Drives a damage hit box or projectile that acts on trigger contact: player-side cases hit
 * objects tagged Enemy, and enemy-side cases hit the Player. Damage comes from the prefab or from
 * SetDamage, which the spawner calls through SendMessage. Player hits read crit, life steal and
 * defense stats from PlayerMoveScript.instance, then spawn damage text and hit effects from the
 * effect managers.
 */
using UnityEngine;

public class Bimob : MonoBehaviour {

	public enum BulletCase{NORMAL, KNOCKBACK, PASS, PASSKNOCKBACK, ENEMY_NORMAL, ENEMY_RANGE};
	public BulletCase BC;

	public float Destime;
	public float Speed;
	public int Damage;

	public Collider2D Collider_This;
	public bool Attack_Player_Melee;

	void Deactive_Collider()
	{
		this.Collider_This.enabled = false;
	}

	// Use this for initialization
	void Start () {
		// Sets the upper limit on the object's lifetime; a hit can destroy it sooner, after 0.1 s,
		// or leave it to this timer when only its collider is turned off.
		Destroy(this.gameObject, Destime);
	}
	
	void SetDamage (int intdam)
	{
		Damage = intdam;
	}
	
	
	// Update is called once per frame
	void Update () {
		// Only ranged enemy shots travel, moving Speed units along local x each frame, so their
		// speed depends on frame rate.
		if(this.BC == BulletCase.ENEMY_RANGE)
			transform.Translate(Speed,0,0);
		
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Enemy")
		{
			if (this.BC == BulletCase.NORMAL)
			{
				int cri_percent = PlayerMoveScript.instance.CRITICAL;
				int cri_dam = PlayerMoveScript.instance.CRITICAL_DAMAGE;
				// Range(0,100) gives 0..99, so CRITICAL 0 never crits and 100 always does.
				int cri_rd = UnityEngine.Random.Range(0, 100);

				// Life steal heals on every NORMAL hit before the crit roll, whether or not the
				// hit crits.
				int ls_num = PlayerMoveScript.instance.LIFE_STEAL;
				if(ls_num>0)
					PlayerMoveScript.instance.Skill_Heal(ls_num);

				if(cri_rd < cri_percent)
				{
					// The bonus is for this hit only; e.g. 100 with 50% bonus hits for 150.
					int cri_damage = this.Damage + this.Damage*cri_dam/100;
					other.gameObject.SendMessage("Hit",cri_damage,SendMessageOptions.DontRequireReceiver);
					GameObject DAMtext = Instantiate(EffectManager.instance.OB_DAMAGETEXT[1],this.transform.position,this.transform.rotation) as GameObject;
					DAMtext.SendMessage("SetTextData", cri_damage);
				}
				else
				{
					other.gameObject.SendMessage("Hit",this.Damage,SendMessageOptions.DontRequireReceiver);
					GameObject DAMtext = Instantiate(EffectManager.instance.OB_DAMAGETEXT[0],this.transform.position,this.transform.rotation) as GameObject;
					DAMtext.SendMessage("SetTextData", this.Damage);
				}

				Instantiate(EffectManager_Game.instance.Effectob[0], this.transform.position,this.transform.rotation);

				// A melee swing stays alive for its lifetime but stops hitting after its first
				// enemy; a projectile is removed shortly after.
				if(Attack_Player_Melee)
				{
					this.Deactive_Collider();
				}
				else
				{
					Destroy(this.gameObject, 0.1f);
				}


			}
			else if (this.BC == BulletCase.KNOCKBACK)
			{
				other.gameObject.SendMessage("Hit_Knockback",this.Damage,SendMessageOptions.DontRequireReceiver);
				GameObject DAMtext = Instantiate(EffectManager.instance.OB_DAMAGETEXT[0],this.transform.position,this.transform.rotation) as GameObject;
				DAMtext.SendMessage("SetTextData", this.Damage);
				Instantiate(EffectManager_Game.instance.Effectob[0], this.transform.position,this.transform.rotation);
				Destroy(this.gameObject, 0.1f);
			}
		}

		if (other.tag == "Player")
		{
			if (this.BC == BulletCase.ENEMY_NORMAL || this.BC == BulletCase.ENEMY_RANGE)
			{
				int p_df = PlayerMoveScript.instance.DEFENSE;
				// Defense reduction: Damage 50 with DEFENSE 25 gives 50*100/150 = 33.3, truncated
				// to 33. Damage is overwritten in place, so the reduced value is what is shown and
				// sent.
				Damage = (int)(Damage*( 100f/(100+ (2*p_df))));
				// The floor of 1 keeps every hit above zero; UNDEAD then overrides it to 0.
				if(Damage<=0)
					Damage = 1;

				if(PlayerMoveScript.instance.UNDEAD)
					Damage = 0;

				GameObject DAMtext = Instantiate(EffectManager.instance.OB_DAMAGETEXT[3],this.transform.position,this.transform.rotation) as GameObject;
				
				
				DAMtext.SendMessage("SetTextData", this.Damage);
				other.gameObject.SendMessage("Hit",this.Damage,SendMessageOptions.DontRequireReceiver);

				Instantiate(EffectManager_Game.instance.Effectob[3], this.transform.position,this.transform.rotation);
			}
		}
	}



}
