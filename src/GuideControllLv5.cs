/*
 * Runs the level-5 tutorial as a sequence of Steps. Each SHowNextTartget call dims all listed UI,
 * disables all listed buttons and toggles, then highlights and enables only the current step's
 * target, moves this object onto it and shows the step text. Start resets state and shows step 0,
 * and later steps advance through outside calls. EndGuide finishes once: it saves the GuideLv5
 * key, re-enables everything and switches to the arena group. Step 1 picks its target at run time
 * from the weapon grid, and step 3 sets m_isequip, which stops further advancing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuideControllLv5 : MonoBehaviour 
{

	public UIButton[] m_listButton;
	public UIToggle[] m_listtogle;
	public UITexture[] m_listTexture;
	public UISprite[] m_listSpriter;
	public List<Step> m_listStep;
	public Color m_colorhide;
	public Color Colorshow;
	public int m_currDepth;
	public UILabel m_txtguide;
	public List<GameObject> m_listOffObj;
	public GameObject m_dialog;
	public bool m_GuideEnd = false;
	public UIToggle m_togleProfile;
	public GameObject m_hand;
	public Transform m_posDialArena;
	public UISprite m_imgproflie;
	public GameObject m_dialogend;
	public Transform m_girdWeapon;
	/// <summary>
	/// Set in Awake to the instance that last ran Awake, so other scripts can reach it.
	/// </summary>
	public static GuideControllLv5 Instance;
	public GameObject m_profile;
	public GameObject Arenagroup;
	public UIToggle m_togleprofile;
	public List<UISprite> m_listOnTogle;
	public UIToggle m_toglemap;
	public UIToggle m_togArena;

	public bool m_isequip;
	/// <summary>
	/// Index into m_listStep. It is -1 before the first call, which advances it to 0.
	/// </summary>
	public int step = -1;
	void Awake()
	{
		Instance = this;
	}

	public UISprite PosWeapon()
	{
       // Reads the Equip components of the grid's items. An empty result is an empty array, so
       // the loop simply finds nothing and null is returned.
       var listequip = m_girdWeapon.GetComponentsInChildren<Equip>();
		if(listequip != null)
		{
			foreach( var item in listequip)
			{
				if(item.EquipType == EquipTypeEnum.Weapon)
				{
					if(item.EquipLevel == 5)
					{
						// Returns the first level-5 weapon in hierarchy order, as the sprite on
						// its first child.
						return item.transform.GetChild(0).GetComponent<UISprite>();
					}
				}
			}
		}
		return null;
	}
	// Use this for initialization
	void Start () 
	{
       
		m_toglemap.startsActive = false;
		m_togArena.startsActive = false;
		m_togleprofile.startsActive = false;
		HidenAlUI();
		HidenButton();
		step = -1;
		SHowNextTartget();
		// Dims the m_listOnTogle sprites 0.1 seconds later rather than now.
		StartCoroutine(off());

	}

	IEnumerator off()
	{
		yield return new WaitForSeconds(0.1f);
		if(m_listOnTogle.Count > 0)
		{
		  foreach( var item in m_listOnTogle)
		  {
			item.color = m_colorhide;
		  }
		}
	}

	public void HidenAlUI()
	{
		if(m_listTexture.Length > 0)
		{
			foreach (var item in m_listTexture)
			{
				item.color = m_colorhide;
			}
		}
		if(m_listSpriter.Length > 0)
		{
			foreach (var item in m_listSpriter)
			{
				item.color = m_colorhide;
			}
		}
	}

	public void ShowUI()
	{
		if(m_listTexture.Length > 0)
		{
			foreach (var item in m_listTexture)
			{
				item.color = Colorshow;
			}
		}
		if(m_listSpriter.Length > 0)
		{
			foreach (var item in m_listSpriter)
			{
				item.color = Colorshow;
			}
		}
	}
	public void HidenButton()
	{
		if(m_listButton.Length > 0)
		{
			foreach (var item in m_listButton)
			{
				item.enabled = false;
			}
		}
		if(m_listtogle.Length > 0)
		{
			foreach (var item in m_listtogle)
			{
				item.enabled = false;
			}
		}
	}
	public void AtiveButton()
	{
		if(m_listButton.Length > 0)
		{
			foreach (var item in m_listButton)
			{
				item.enabled = true;
			}
		}
		if(m_listtogle.Length > 0)
		{
			foreach (var item in m_listtogle)
			{
				item.enabled = true;
			}
		}
	}

	public void ShowButton(UIButton bt,UIToggle Uit)
	{
		if(bt != null)
		{
            bt.enabled = true;
		}
		if(Uit != null)
		{
           Uit.enabled = true;
		}
	}

	public void ShowUItoTop(UISprite g,string s)
	{
		if(g != null)
		{
		 g.color = Colorshow;
		}
		m_txtguide.text = s;
	}

	IEnumerator waioff()
	{
		yield return new WaitForSeconds(3.6f);
		ShowUI();
		if(m_listOnTogle.Count > 0)
		{
		  foreach( var item in m_listOnTogle)
		  {
			item.color = Colorshow;
		  }
		}
		m_imgproflie.color = Colorshow;
		m_dialogend.SetActive(false);
		m_dialog.SetActive(false);

	}



	public void EndGuide()
	{
		if(m_GuideEnd == true)
			return;
		// Guildemanager checks this key to skip the guide on later runs.
		PlayerPrefs.SetInt("GuideLv5",1);
		AtiveButton();
		m_GuideEnd = true;
		m_hand.SetActive(false);
		m_dialog.transform.position = m_posDialArena.position;
		m_dialogend.transform.position = m_posDialArena.position;

		// When ended mid-guide, this enables the button and shows the objects of the last step in
		// the list, not the current step.
		if(step > 0 && step < m_listStep.Count )
		{
			var m_buttonshow = m_listStep[m_listStep.Count - 1].target.GetComponent<UIButton>();
			var m_togleshow = m_listStep[m_listStep.Count - 1].target.GetComponent<UIToggle>();
			 ShowButton(m_buttonshow,null);
			 if(m_listOffObj.Count > 0)
			 {
				 foreach (var item in m_listOffObj)
				 {
				   item.SetActive(false);
				 }
			 }	
			 foreach (var item in m_listStep[m_listStep.Count - 1].m_listObjshow)
			 {
				item.SetActive(true);
				Debug.Log(item.name);
			 }		
		}
		m_profile.SetActive(false);
		Arenagroup.SetActive(true);
		// After 3.6 seconds the listed UI, toggle sprites and profile image are brightened and
		// both dialogs are hidden.
		StartCoroutine(waioff());
       // The hand goes to the current step's target while there is one.
       if (step < m_listStep.Count && m_listStep[step].target != null)
           this.transform.position = m_listStep[step].target.transform.position;
		
	}
	public void SHowNextTartget()
	{
		if(m_isequip == true)
			   return;

		if(m_GuideEnd == true)
			return;

		step++;
		// At step 1 the toggle sprites are dimmed again and the step's target is replaced by the
		// level-5 weapon sprite, which is null when the grid has none.
		if(step == 1)
		{
		  if(m_listOnTogle.Count > 0)
		  {
			foreach( var item in m_listOnTogle)
			{
				item.color = m_colorhide;
			}
		  }
          m_listStep[step].target = PosWeapon();
		}

		// From step 1 on, the profile image stays dimmed and its toggle disabled.
		if(step >= 1)
        {
	      m_imgproflie.color = m_colorhide;
		  m_togleProfile.enabled = false;
        }

       
		
		if(step < m_listStep.Count)
		{
			 HidenButton();
			HidenAlUI();
			m_dialog.transform.position = m_listStep[step].m_posDialog.position;
			if(step > 0)
			{
			 if(m_listOffObj.Count > 0)
			 {
				 foreach (var item in m_listOffObj)
				 {
				   item.SetActive(false);
				 }
			 }	
			 // Moving past a step hides the shared m_listOffObj set, then reveals the previous
			 // step's objects.
			 foreach (var item in m_listStep[step - 1].m_listObjshow)
			 {
				item.SetActive(true);
			 }		
			}

			// Step 1 only updates the text. No button is enabled and the hand does not move.
			if(step == 1)
			{
				m_txtguide.text = m_listStep[step].info;
			   return;
			}

			if(step == 3)
			{
				// Set as step 3 is shown. Every later call then returns at the first check, since
				// nothing in this class clears the flag.
				m_isequip = true;
			}

		   var m_btn = m_listStep[step].target.GetComponent<UIButton>();
			var m_togle = m_listStep[step].target.GetComponent<UIToggle>();
			 // Only the target's UIButton is enabled. A UIToggle on the same target stays
			 // disabled.
			 ShowButton(m_btn,null);

			 this.transform.position = m_listStep[step].target.transform.position;

			  if(step == 2)
			 {
				// Step 2 places the hand 0.2 units above its target.
				this.transform.position = m_listStep[step].target.transform.position + new Vector3(0,0.2f,0);
			 }
			Debug.Log("ShowNext");
			ShowUItoTop(m_listStep[step].target,m_listStep[step].info);

		}

	}

}
