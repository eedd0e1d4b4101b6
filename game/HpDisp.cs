using UnityEngine;

/// <summary>
/// The enemy's health bar: 1 is full, 0 is empty.
/// </summary>
public class HpDisp : MonoBehaviour {

	public	float	m_Rate = 1.0f;

	public	void Set( float rate ) {
		m_Rate = rate;
	}
}
