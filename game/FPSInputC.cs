using UnityEngine;

[RequireComponent(typeof (CharaMoterC))]
public class FPSInputC : MonoBehaviour {
	private CharaMoterC motor;


	// Use this for initialization
	void Awake () {


		motor = GetComponent<CharaMoterC>();

	}
	
	// Update is called once per frame
	void Update () {

		Vector3 directionVector = new Vector3( JoyPad.m_InputX, 0, JoyPad.m_InputY);
		// A zero vector is skipped so the division by length never divides by zero.
		if (directionVector != Vector3.zero) {
			float directionLength = directionVector.magnitude;
			directionVector = directionVector / directionLength;
			
			// Make sure the length is no bigger than 1
			directionLength = Mathf.Min(1, directionLength);
			
			// Make the input vector more sensitive towards the extremes and less sensitive in the middle
			// This makes it easier to control slow speeds when using analog sticks
			directionLength = directionLength * directionLength;
			
			// Multiply the normalized direction vector by the modified length
			directionVector = directionVector * directionLength;

		}

		// Rotating by the character's facing makes stick input relative to where it looks.
		motor.inputMoveDirection = transform.rotation * directionVector;
		motor.inputJump = GetComponent<JoyPad>().IsJump();

		
	}

}
