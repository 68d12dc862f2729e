/*
 * Toggles m_effect from the state of a CharacterControl, finding one lazily in Update when
 * unassigned.
 */
using UnityEngine;

public class CheckEffectWeapon : MonoBehaviour {
	public GameObject m_effect;
	public CharacterControl m_controll;
	// Use this for initialization
	void Start () {
		m_effect.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		if (m_controll == null) {
			m_controll = GameObject.FindObjectOfType<CharacterControl> ();
		} else {

			// The effect is hidden while running without attack input or while idle, and shown
			// otherwise.
			if (m_controll.Run && !m_controll.isPressAttack )
				m_effect.SetActive (false);
			else if(m_controll.Idle)
				m_effect.SetActive (false);
			else
				m_effect.SetActive (true);
		}
	}
}
