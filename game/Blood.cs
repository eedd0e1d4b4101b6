using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Flashes the blood image over the screen when the player is hit.
/// </summary>
public class Blood : MonoBehaviour {

	public	float	m_FlashTime = 0.2f;
	float	m_Time;
	Image	m_Image;

	// Use this for initialization
	void Start () {
		m_Image = GetComponent<Image>();
		m_Image.enabled = false;
	}

	// Update is called once per frame
	void Update () {
		m_Time -= Time.deltaTime;
		if( m_Time <= 0 ){
			m_Image.enabled = false;
		}
	}

	public	void OnEffect() {
		m_Time = m_FlashTime;
		m_Image.enabled = true;
	}
}
