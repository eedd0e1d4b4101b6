/*
 * Plays a sound when spawned and keeps a spawned particle at the projectile's position. Kill
 * destroys the particle and the projectile after 16 seconds, or when the projectile enters a
 * trigger tagged field, which leaves a field particle there.
 */
using UnityEngine;

public class FireShot : MonoBehaviour {

	float	time;
	public	GameObject	particle;
	public	GameObject	fieldparticle;

	public	AudioClip	Clip;

	GameObject	parobj;
	// Use this for initialization
	void Start () {


		if( SaveData.bSe ){
			AudioSource.PlayClipAtPoint (Clip,transform.position);
		}

		parobj = Instantiate(particle) as GameObject;
		time = 0;
	}
	
	// Update is called once per frame
	void Update () {
	

		// Kill may already have destroyed parobj, so it is checked before it is moved.
		if( parobj != null ){
			parobj.transform.position = transform.position;
		}

		time += Time.deltaTime;

		// The 16-second lifetime is counted in accumulated frame time.
		if( time > 16 ){
			Kill();
		}
	}

	void OnDestroy() {
		Kill ();
	}

	void OnTriggerEnter(Collider col) {

		if(  col.tag == "field" ) {
			GameObject pobj = Instantiate(fieldparticle) as GameObject;

			pobj.transform.position = transform.position;

			Kill();
		}
	}

	void Kill() {
		if( parobj != null ){
			Destroy(parobj);
			Destroy(parobj.gameObject);
		}
		Destroy(gameObject);
		Destroy(this);

	}
}
