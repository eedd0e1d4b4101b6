using UnityEngine;

public class EnemyHP : MonoBehaviour {
	public int 		hp = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public	int	GetHP() {
		return hp;
	}

	public	bool OnDamage( int d ) {
		hp -= d;

		// Returns true once hp reaches zero or goes below it.
		if( hp <= 0 ){
			hp = 0;
			return true;	// 死亡
		}

		return false;		// まだ生きてる
	}
}
