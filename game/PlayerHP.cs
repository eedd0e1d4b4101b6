/*
 * Tracks the player's health and applies damage from trigger contacts. HP, HPMax, HP_Gage and
 * bInOcean are static, so other scripts can read them without a reference. Tagged trigger entries
 * go to OnDamage, which subtracts SaveData.Defense, plays a sound, feeds the directional indicator
 * and blood effects, and sets bDead at zero HP. Start loads the maximum from SaveData. Update
 * clamps HP, refreshes the gauge and the lasting blood level, and kills the player below y -100.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHP : MonoBehaviour {
	
	private Spider spider;
	private Goblin goblin;
	private	Ninja ninja;
	private DamageDirectional m_Directional_Script;
	public AudioClip Clip_damage ;

	/// <summary>
	/// Percentage from 0 to 100, recomputed from HP and HPMax in every Update.
	/// </summary>
	public static float HP_Gage=100f;
	public static float HP=10f;
	public static float HPMax = 100f;

	GameObject bloodobj;

	public static bool bInOcean;

	void OnTriggerEnter(Collider col){

		Vector3 pos = Vector3.zero;
		string monstername = "test";
		if (col.gameObject.CompareTag ("deadzone")) {
			// OnDamage clamps HP at 0 and sets bDead whenever the hit leaves HP at or below 0.
			OnDamage(100000,pos,"deadzone");
		}

		if (col.gameObject.CompareTag("Shot")){
			
			//damage take
			ShotInit shot = col.gameObject.GetComponent<ShotInit>();
			Debug.Log(col.name);
			// The shot stores the enemy that spawned it via SetObj, as PowerBot does. That enemy's
			// EnemyInit.attack is the damage, and its position is the direction sent to the
			// indicator.
			MonoBehaviour obj = shot.GetObj();
			EnemyInit init = obj.GetComponent<EnemyInit>();
			pos = obj.transform.position;

			monstername = obj.gameObject.name;
			OnDamage(init.attack,pos,monstername);
			Destroy(col.gameObject);
		}

		// Melee hitboxes take the same path as projectiles.
		if (col.gameObject.CompareTag("PlayerDamage")){
			
			//damage take
			ShotInit shot = col.gameObject.GetComponent<ShotInit>();

			MonoBehaviour obj = shot.GetObj();
			EnemyInit init = obj.GetComponent<EnemyInit>();
			pos = obj.transform.position;

			monstername = obj.gameObject.name;
			OnDamage(init.attack,pos,monstername);
			Destroy(col.gameObject);
		}

		if(col.gameObject.CompareTag("ocean"))
		{
			bInOcean = true;
		}
	}

	void OnTriggerExit(Collider col){
		if(col.gameObject.CompareTag("ocean"))
		{
			bInOcean = false;
		}
	}

	void Start () {
		bInOcean = false;
		bloodobj =  GameObject.Find("BloodImage");

		// HPMax is set first so the next line starts the player at full health.
		HPMax = SaveData.Hp;

		HP = HPMax;

		m_Directional_Script = GetComponent<DamageDirectional> ();
	}

	void Update () {
		Vector3 pos = this.transform.position;
		if(pos.y < -100f){
			HP = 0f;
			bDead = true;
		}

		if(HP > HPMax)
		{
			HP = HPMax;
		}

		// With HP 25 and HPMax 50 the gauge reads 50.
		HP_Gage = HP/HPMax*100.0f;

		// Blood that never fades grows as health drops. With maxBloodIndication 0.5, HPMax 100 and
		// HP 40, the minimum is 0.3.
		BleedBehavior.minBloodAmount = maxBloodIndication * (HPMax - HP) / (HPMax);
	}

	private bool bDead = false;

    [SerializeField] private float damageBloodAmount = 3;
    [SerializeField] private float maxBloodIndication = 0.5f;
    [SerializeField] private float recoverSpeed = 1;

	public bool IsDead(){
		return bDead;
	}

    public bool OnDamage(float damage,Vector3 from,string attacker)
    {
		if (m_Directional_Script != null) {
			m_Directional_Script.AttackFrom (from, 0.1f, attacker);
		} else {
			Debug.LogError ("DamageDirectional Script is not define in Inspector");
		}

		AudioSource.PlayClipAtPoint(Clip_damage,this.transform.position);

		// Defense is a flat reduction, and the floor at 0 stops weak hits from healing. For
		// example, 10 damage with Defense 4 removes 6 HP.
		damage-=SaveData.Defense;

		if(damage<0)damage=0;

		HP-=damage;

		// Uses HP after the hit. With damageBloodAmount 3, damage 6 and HP 60, blood rises by 0.3,
		// capped at 1 per hit.
		BleedBehavior.BloodAmount += Mathf.Clamp01(damageBloodAmount * damage / HP);
		Blood blood = bloodobj.GetComponent<Blood> ();
		blood.OnEffect();
        if (HP <= 0)
        {
            HP = 0;
			bDead = true;
        }
        // True once the player is dead, including for later hits.
        return bDead;
    }
}
