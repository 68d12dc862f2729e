/*
 * Drives the opponent's HP bar, icon and level label. UpdateHPBar sets the front bar and text at
 * once, while Update lets the back bar slide down toward it, giving a trailing damage strip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class AIUIHealth : MonoBehaviour 
{
	public float BarBackReduceSpeed = 1f;
	public UIProgressBar HPBar;
	public UIProgressBar HPBarBack;
	public UILabel HPLabel;
	public GameObject HDTextGa;

	Transform atCharacterTransform;
	AIcontroller myC_control;
	public UITexture m_ico;
	public List<Texture2D> m_listIcon;
	public UILabel m_txtLv;
	IEnumerator Start()
	{
		// Waits 0.2 s so the spawned AI, found by its clone name "_InitAI(Clone)", exists before
		// it is looked up.
		yield return new WaitForSeconds(0.2f);
		atCharacterTransform = GameObject.Find("_InitAI(Clone)").GetComponent<AIProperty>().transform;
		myC_control = GameObject.Find("_InitAI(Clone)").GetComponent<AIcontroller>();

		int id = ManageSaveData.m_dataPlayerFight.idIcon;

		if(id < m_listIcon.Count)
		{
			m_ico.mainTexture = m_listIcon[id];
		}
		m_txtLv.text = "Lv."+ManageSaveData.m_dataPlayerFight.lv.ToString();
	}
	void Update ()
	{
		// The back bar falls at BarBackReduceSpeed per second: from 0.8 to a front value of 0.5 at
		// speed 1 takes 0.3 s; it never sits below the front bar.
		if(HPBar.value < HPBarBack.value)
		{
			HPBarBack.value -= Time.deltaTime*BarBackReduceSpeed;
		}
		else
		{
			HPBarBack.value = HPBar.value;
		}
		HPBar.foregroundWidget.gameObject.SetActive(HPBar.value==0?false:true);
		HPBarBack.foregroundWidget.gameObject.SetActive(HPBarBack.value==0?false:true);
	}

	public void UpdateHPBar(int atValue, int maxValue)
	{
		// The float cast keeps the division fractional: 2625 of 10500 gives 0.25.
		HPBar.value = (float)atValue/maxValue;
		HPLabel.text = atValue.ToString() + "/" +maxValue.ToString();
	}
	public void UpdateLevelUI(int atValue)
	{
	}
}
