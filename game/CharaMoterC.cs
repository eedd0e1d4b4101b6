using UnityEngine;

/// <summary>
/// Moves the character by the input that FPSInputC gives it, and makes it jump from the height it
/// started at.
/// </summary>
public class CharaMoterC : MonoBehaviour {

	public	Vector3	inputMoveDirection = Vector3.zero;
	public	bool	inputJump = false;

	public	float	m_Speed = 10.0f;
	public	float	m_JumpSpeed = 8.0f;
	public	float	m_Gravity = 20.0f;

	float	m_VelocityY;
	float	m_GroundY;
	bool	m_Grounded = true;

	// Use this for initialization
	void Start () {
		m_GroundY = transform.position.y;
	}

	// Update is called once per frame
	void Update () {
		Vector3 pos = transform.position;
		pos.x += inputMoveDirection.x * m_Speed * Time.deltaTime;
		pos.z += inputMoveDirection.z * m_Speed * Time.deltaTime;

		if( m_Grounded && inputJump ){
			m_Grounded = false;
			m_VelocityY = m_JumpSpeed;
		}
		if( !m_Grounded ){
			m_VelocityY -= m_Gravity * Time.deltaTime;
			pos.y += m_VelocityY * Time.deltaTime;
			if( pos.y <= m_GroundY ){
				pos.y = m_GroundY;
				m_Grounded = true;
			}
		}
		transform.position = pos;
	}
}
