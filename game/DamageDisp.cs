using UnityEngine;

/// <summary>
/// The damage number shown where an enemy was hit; it removes itself after a second.
/// </summary>
public class DamageDisp : MonoBehaviour {

	public	int	m_Damage;
	public	bool	m_Disp;
	float	m_Time;

	// Update is called once per frame
	void Update () {
		m_Time += Time.deltaTime;
		if( m_Time > 1.0f ){
			Destroy(gameObject);
		}
	}

	public	void OnDisp( Vector3 pos, int damage ) {
		transform.position = pos;
		m_Damage = damage;
		m_Disp = true;
	}
}
