using UnityEngine;

/// <summary>
/// The pad: each frame the stick is read from the engine's input into the shared values.
/// </summary>
public class JoyPad : MonoBehaviour {

	public	static float	m_InputX;
	public	static float	m_InputY;

	// Update is called once per frame
	void Update () {
		m_InputX = Input.GetAxis("Horizontal");
		m_InputY = Input.GetAxis("Vertical");
	}

	public	bool IsJump() {
		return Input.GetButton("Jump");
	}
}
