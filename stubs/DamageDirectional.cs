// Stand-in for the bought HUD damage-direction indicator: it keeps the latest attack; there is no
// HUD to point it on.
using UnityEngine;

public class DamageDirectional : MonoBehaviour
{
	public Vector3 m_From;
	public float m_Time;
	public string m_Attacker;

	public void AttackFrom (Vector3 from, float time, string attacker)
	{
		m_From = from;
		m_Time = time;
		m_Attacker = attacker;
	}
}
