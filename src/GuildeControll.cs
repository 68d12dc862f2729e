/*
 * Defines the Step record and the first-time tutorial that walks through it. SHowNextTartget
 * advances step, disables and dims everything listed, then enables the current target's button and
 * reveals the previous step's objects. It also moves this object onto the target and shows the
 * step text. EndGuide runs once: it saves the Guide1 key, re-enables all controls and the profile
 * toggle, and starts a 3.6 second delay that restores colours and hides the dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


/// <summary>
/// One tutorial step as set in the Inspector. It holds the highlighted sprite, the guide text, the
/// objects activated when the guide moves past this step, and the dialog position.
/// </summary>
[System.Serializable]
public class Step
{
	public UISprite target;
	public string info;
	public List<GameObject> m_listObjshow;
	public Transform m_posDialog;
}

public class GuildeControll : MonoBehaviour {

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
	public string textEndGuide;
	public GameObject m_dialog;
	public bool m_GuideEnd = false;
	public UIToggle m_togleProfile;
	public GameObject m_hand;
	public Transform m_posDialomap;
	public UISprite m_imgproflie;
	public int step = -1;
	void Start () 
	{
		HidenAlUI();
		HidenButton();
		step = -1;
		SHowNextTartget();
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
	 // There is no null check here, so each step needs a target.
	 g.color = Colorshow;
	 m_txtguide.text = s;
	}

	IEnumerator waioff()
	{
		yield return new WaitForSeconds(3.6f);
		ShowUI();
		 m_imgproflie.color = Colorshow;
		m_dialog.SetActive(false);

	}


	public void EndGuide()
	{
		if(m_GuideEnd == true)
			return;
		m_togleProfile.enabled = true;
		// Guildemanager checks this key to skip the guide on later runs.
		PlayerPrefs.SetInt("Guide1",1);
		AtiveButton();
		m_GuideEnd = true;
		m_hand.SetActive(false);
		m_dialog.transform.position = m_posDialomap.position;
		// Ending mid-guide enables the current step's button and reveals the objects of the step
		// before it.
		if(step > 0 && step < m_listStep.Count )
		{
			var m_buttonshow = m_listStep[step].target.GetComponent<UIButton>();
			var m_togleshow = m_listStep[step].target.GetComponent<UIToggle>();
			ShowButton(m_buttonshow,null);
			 if(m_listOffObj.Count > 0)
			 {
				 foreach (var item in m_listOffObj)
				 {
				   item.SetActive(false);
				 }
			 }	
			 foreach (var item in m_listStep[step -1 ].m_listObjshow)
			 {
				item.SetActive(true);
			 }	
		}
        StartCoroutine(waioff());
       // Runs whether or not the branch above ran, so step must be a valid index into m_listStep
       // here.
       this.transform.position = m_listStep[step].target.transform.position;
		Debug.Log("ShowNext");
		ShowUItoTop(m_listStep[step].target,m_listStep[step].info);
		// Replaces the step text that ShowUItoTop just wrote, leaving only the target highlight
		// from that call.
		m_txtguide.text = textEndGuide;

	}
	public void SHowNextTartget()
	{
		if(m_GuideEnd == true)
			return;

		step++;


		// From step 1 on, the profile image is dimmed and its toggle disabled until EndGuide.
		if(step >= 1)
        {
	      m_imgproflie.color = m_colorhide;
		  m_togleProfile.enabled = false;
        }
		
		// Past the last step nothing changes, and the guide waits for EndGuide.
		if(step < m_listStep.Count)
		{
			 HidenButton();
			HidenAlUI();
			m_dialog.transform.position = m_listStep[step].m_posDialog.position;
			var m_btn = m_listStep[step].target.GetComponent<UIButton>();
			var m_togle = m_listStep[step].target.GetComponent<UIToggle>();
			 ShowButton(m_btn,null);

			if(step > 0)
			{
			 if(m_listOffObj.Count > 0)
			 {
				 foreach (var item in m_listOffObj)
				 {
				   item.SetActive(false);
				 }
			 }	
			 // These objects are activated after m_listOffObj is hidden, so an object in both
			 // lists ends up active.
			 foreach (var item in m_listStep[step - 1].m_listObjshow)
			 {
				item.SetActive(true);
			 }		
			}
			 this.transform.position = m_listStep[step].target.transform.position;
			Debug.Log("ShowNext");
			ShowUItoTop(m_listStep[step].target,m_listStep[step].info);

		}

	}

}
