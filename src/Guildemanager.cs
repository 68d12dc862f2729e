/*
 * Chooses in Awake which tutorial runs and which tab starts open. Both guides are first marked as
 * ended. A missing Guide1 key enables the first guide with the profile tab. A level of 5 or more
 * with no GuideLv5 key enables the level-5 guide instead, since that check runs last.
 */
using UnityEngine;

public class Guildemanager : MonoBehaviour {

	public GuildeControll m_guidelv1;
	public GuideControllLv5 m_guidelv5;
	public CharacterProperty m_datacharacter;
        public UIToggle m_toglearena;
		public UIToggle m_toglemap;
		public UIToggle togleprofile;
        public GameObject m_dialog;
	// Use this for initialization
	void Awake () 
	{
		// Set in Awake so that SHowNextTartget, called from each guide's Start, already sees these
		// flags.
		m_guidelv5.m_GuideEnd  = true;
		m_guidelv1.m_GuideEnd = true;
		m_toglemap.startsActive = true;
		// Arena fights open on the arena tab instead of the map.
		if(ManageSaveData.m_isfightArena == true)
		{  
			m_toglearena.startsActive = true;
			m_toglemap.startsActive = false;
			togleprofile.startsActive = false;
		}
		m_datacharacter = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>();
	    // An unset key reads as 0, so this is true on a first run.
	    if(PlayerPrefs.GetInt("Guide1") == 0)
		{
			m_dialog.SetActive(true);
			m_toglemap.startsActive = false;
			m_toglearena.startsActive = false;
			togleprofile.startsActive = true;
			m_guidelv1.gameObject.SetActive(true);
			m_guidelv1.m_GuideEnd = false;
			m_guidelv5.gameObject.SetActive(false);
			m_guidelv5.m_GuideEnd  = true;

		}
		// Runs after the Guide1 check and overrides it, turning the first guide off.
		if(m_datacharacter != null && m_datacharacter.C_property.Level >= 5 && PlayerPrefs.GetInt("GuideLv5") == 0)
		{
			m_dialog.SetActive(true);
			m_guidelv1.gameObject.SetActive(false);
			m_guidelv1.m_GuideEnd = true;
			m_guidelv5.gameObject.SetActive(true);
			m_guidelv5.m_GuideEnd  = false;
		}
	
	}
	
}
