using UnityEngine;

/// <summary>
/// Carried by a shot or hit volume: the enemy that owns it, and where it started.
/// </summary>
public class ShotInit : MonoBehaviour {

	public	Vector3	InitPos;
	MonoBehaviour	m_Obj;

	// Use this for initialization
	void Start () {
		InitPos = transform.position;
	}

	public	void SetObj( MonoBehaviour obj ) {
		m_Obj = obj;
	}

	public	MonoBehaviour GetObj() {
		return m_Obj;
	}
}
