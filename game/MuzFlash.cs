using UnityEngine;

public class MuzFlash : MonoBehaviour {

private  GameObject playerObj;
	// Use this for initialization
	void  Start (){
	
	// Looked up once; with no Player-tagged object, Update fails every frame.
	playerObj =GameObject.FindGameObjectWithTag("Player");
	
	}
	
	// Update is called once per frame
	void  Update (){
	Vector3 blazePos =playerObj.transform.position;
	// Lift is along world up, while the forward and right offsets follow the player's axes.
	blazePos.y += 0.4f;
	transform.rotation =playerObj.transform.rotation;
	transform.position =blazePos;
	transform.position += playerObj.transform.forward *3.0f;
	transform.position += playerObj.transform.right *1.0f;
	
	}

}
