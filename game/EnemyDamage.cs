/*
 * Applies damage to an enemy from trigger hits, deadzones and falling out of the level. Health
 * lives either on a BreadcrumbAi.Ai (EnemyType 0) or an EnemyHP (EnemyType 1). Start records the
 * starting health as HpMax, which OnDamage needs in order to pass the remaining fraction to
 * HpDisp.
 */
using UnityEngine;


public class EnemyDamage : MonoBehaviour {
	public int		EnemyType;
	private BreadcrumbAi.Ai		ai;
	private EnemyHP		hp;

	public	GameObject	particle;
	public	GameObject	DamageObj;
	public	AudioClip	Clip_damage;

	float	HpMax;
	float	HpNow;

	// Use this for initialization
	void Start () {
		if( EnemyType == 0 ){
			ai = GetComponent<BreadcrumbAi.Ai>();
			HpMax = ai.Health;
		}
		if( EnemyType == 1 ){
			hp = GetComponent<EnemyHP>();
			HpMax = hp.GetHP();
		}
	}

	void OnTriggerEnter(Collider col) {


		if( col.gameObject.CompareTag("deadzone") ) {
			// Damage far above typical health; OnDamage clamps the resulting health at zero.
			OnDamage(  10000000 );
		}

		if (col.gameObject.CompareTag("AllDamage")){

			GameObject obj = Instantiate(particle) as GameObject;
			obj.transform.position = transform.position;


			if( col.gameObject.name == "GrenadeCollision(Clone)" ){
				ShotInit	shot = col.gameObject.GetComponent<ShotInit>();
				// Points from the enemy toward the grenade's InitPos, so the impulse pushes the
				// enemy toward where the shot started.
				Vector3	vec = shot.InitPos - transform.position;

				vec.Normalize();

				transform.GetComponent<Rigidbody>().AddForce(  vec * 600.0f,ForceMode.Impulse );
			}

			// Damage is six times the player's SaveData.Attack, before defence is subtracted.
			OnDamage (  	SaveData.Attack * 6);

		}
		if( EnemyType == 0 ){
			if( !ai ) {
				return;
			}
		}
		if( EnemyType == 1 ){
			if( hp != null ){
				if( hp.GetHP()<=0 ){
					return;
				}
			}
		}

	}


	void Update () {
		
		if( transform.position.y  < -100 ){
			OnDamage(  10000000 );
		}
	}
	public int OnDamage(int pow) {
		EnemyInit	e = GetComponent<EnemyInit>();
		
		GameObject pobj = Instantiate(DamageObj) as GameObject;
		DamageDisp disp = pobj.GetComponent<DamageDisp>();
		// Defence is subtracted and the result is floored at zero, e.g. pow 50 with defence 20
		// deals 30, and pow 10 deals 0.
		pow -= e.defence;
		
		if( pow < 0 ){
			pow = 0;
		}
		
		if( EnemyType == 0 ){
			// The damage number appears only if the enemy still had health before this hit.
			if( ai.Health > 0 ){
				disp.OnDisp(transform.position, pow);
			}
		}
		if( EnemyType == 1 ){
			if( hp.GetHP() > 0 ){
				disp.OnDisp(transform.position, pow);
			}
		}
		
		if (SaveData.bSe) {
			AudioSource.PlayClipAtPoint (Clip_damage,transform.position);
		}
		
		if( EnemyType == 0 ){
			ai.Health -= pow;
			if( ai.Health < 0 ){
				ai.Health = 0;
			}
		}
		if( EnemyType == 1 ){
			hp.OnDamage(pow);
		}
		if( EnemyType == 0 ){
			HpNow = ai.Health;
		}
		if( EnemyType == 1 ){
			HpNow = hp.GetHP();
		}
		
		HpDisp hd = this.GetComponent<HpDisp>();
		
		// Fraction of health left, e.g. 30 out of an HpMax of 100 gives 0.3.
		hd.Set( HpNow / HpMax );
		
		
		// Returns the damage actually applied after defence.
		return pow;
	}
	
	
}
