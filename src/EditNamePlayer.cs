/*
 * Shows the saved NamePlayer preference on start and overwrites it with the attached UIInput's
 * text in ChangerName.
 */
using UnityEngine;

public class EditNamePlayer : MonoBehaviour {
	UIInput m_input;
	public UILabel m_name;
	void Awake()
	{
		m_input = GetComponent<UIInput> ();

	}
	void Start()
	{
		m_name.text = PlayerPrefs.GetString ("NamePlayer");
	}
	public void ChangerName ()
	{
		PlayerPrefs.SetString ("NamePlayer" , m_input.value);
		Debug.Log (m_input.value);
	}
}
