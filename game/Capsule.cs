using UnityEngine;

public class Capsule : MonoBehaviour 
{
    public int CapsuleNo;
    public string name = "test";

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
    {
        Vector3 v = transform.position;

		// Collected once below ground
		if (transform.position.y < -10)
		{
			Debug.Log("get item");
            // CapsuleNo must index SaveData.DozerData; the flag is rewritten each time y drops
            // below -10.
            SaveData.DozerData[CapsuleNo]=true;
			v.y=-10;
			transform.position=v;
		}
	}
}
