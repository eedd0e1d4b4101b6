using UnityEngine;
using UnityEngine.UI;

public class Init : MonoBehaviour {

	static public GameObject MoreGames;

	// Use this for initialization
	void Start () {

		// Find matches only active objects by exact name, else null.
		MoreGames = GameObject.Find("MoreGamers Listener");

		if( MoreGames != null ){
			MoreGames.SetActive(false);
		}

	}
	
	// Update is called once per frame
	void Update () {

	}
}
