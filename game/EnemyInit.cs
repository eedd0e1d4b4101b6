using UnityEngine;

public class EnemyInit : MonoBehaviour {

	public	int		attack;
	public	int		defence;
	public	int		exp;
	public	int		type;
	
	static int NameCount = 0;
	// Use this for initialization
	void Start () {
		// The counter is static and shared by every enemy, so each started clone gets its own
		// suffix, e.g. "Enemy(Clone)" becomes "Enemy3".
		NameCount ++;
		
		gameObject.name = gameObject.name.Replace( "(Clone)", NameCount.ToString());

	}

	void OnDestroy () {

	}

	// Update is called once per frame
	void Update () {
		
	}
	
}
