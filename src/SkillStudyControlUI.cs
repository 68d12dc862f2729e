/*
 * Runs a skill-learning panel from an XML table loaded from Resources. ReturnParamString looks up
 * a field for the current character type and skill, and Start uses it to set icons and lock
 * overlays. The OnClickSkillN handlers record the chosen skill, then open a pop-up through
 * OnClickSkillIcon. LearnSkillButton and SaveShortcutsSkillN act on that last choice, so a click
 * handler must run first. Learned skills are stored as "Yes" under the skill name, and shortcut
 * slots as skill names under SkillNIsShortcuts keys.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using System;
public class SkillStudyControlUI : MonoBehaviour {
	public UISprite[] SkillGa;
	public GameObject[] SkillLockGa;
	public GameObject[] SkillOuterGlow;

	public GameObject ShortcutsButton;
	public GameObject LrarnButton;

	public UISprite PlaceSkillGa;
	public GameObject[] PlaceSkillOutGlowGa;
	public UISprite[] PlaceSkillIcon;
	public UISprite PlaceBoxCollideUI;
	public GameObject MenuGa;

	public UILabel SkillLab;
	public GameObject IsLearnSkillTab;
	public GameObject OnClickShortcutsSkillTab;

	public GameObject SkillExplain;

	public WarningWindowUI WarningWindow;

	/// <summary>
	/// Skill chosen by the last OnClickSkillN call; the menu, learn and shortcut handlers read it.
	/// </summary>
	CharacterSkillEnum myOnClickSkill;
	/// <summary>
	/// Slot (1 to 3) written by the last SaveShortcutsSkillN call, 0 until one runs; UpdatePlaceUI
	/// uses it to find duplicates.
	/// </summary>
	int myOnClickSkillShortcutsIndex;

	CharacterProperty myC_property;
	XmlDocument xmlDoc = new XmlDocument ();
	void Start () {
		//XML路径
		TextAsset textAsset = Resources.Load ("角色技能攻击" , typeof (TextAsset)) as TextAsset;
		if (textAsset != null) {
			xmlDoc.Load (new MemoryStream (textAsset.bytes));
		}
		myC_property = GameObject.Find ("_InitCharacter").GetComponent<CharacterProperty> ();

		MenuGa.SetActive (false);

		// Casting the index to the enum treats its values as 0 to N-1, so SkillGa and SkillLockGa
		// need one entry per value, in that order.
		for(int i = 0 ; i < Enum.GetValues(typeof(CharacterSkillEnum)).Length ; i ++)
		{
			SkillGa [i].spriteName = ReturnParamString (myC_property.CharacterType , (CharacterSkillEnum)i , "图标Name");

			// A missing XML entry returns an empty string, which int.Parse rejects with an
			// exception. Example: unlock level 10 and character level 8 show the lock.
			if(myC_property.C_property.Level < int.Parse(ReturnParamString (myC_property.CharacterType , (CharacterSkillEnum)i , "解锁等级")))
			{
				SkillLockGa [i].SetActive (true);
			}
			else
			{
				SkillLockGa [i].SetActive (false);
			}
		}
		SkillLab.gameObject.SetActive (false);
		SkillExplain.SetActive (false);
		OnClickShortcutsSkillTab.SetActive (false);
		PlaceBoxCollideUI.depth = 17;
		UpdatePlaceUI ();
	}

	/// <summary>
	/// Each handler stores its skill and opens the menu at its icon; SkillGa index k-1 belongs to
	/// Skill k.
	/// </summary>
	public void OnClickSkill1()
	{
		myOnClickSkill = CharacterSkillEnum.Skill1;
		OnClickSkillIcon (SkillGa [0].transform.position);
	}
	public void OnClickSkill2()
	{
		myOnClickSkill = CharacterSkillEnum.Skill2;
		OnClickSkillIcon (SkillGa [1].transform.position);
	}
	public void OnClickSkill3()
	{
		myOnClickSkill = CharacterSkillEnum.Skill3;
		OnClickSkillIcon (SkillGa [2].transform.position);
	}
	public void OnClickSkill4()
	{
		myOnClickSkill = CharacterSkillEnum.Skill4;
		OnClickSkillIcon (SkillGa [3].transform.position);
	}
	public void OnClickSkill5()
	{
		myOnClickSkill = CharacterSkillEnum.Skill5;
		OnClickSkillIcon (SkillGa [4].transform.position);
	}
	public void OnClickSkill6()
	{
		myOnClickSkill = CharacterSkillEnum.Skill6;
		OnClickSkillIcon (SkillGa [5].transform.position);
	}
	public void OnClickSkill7()
	{
		myOnClickSkill = CharacterSkillEnum.Skill7;
		OnClickSkillIcon (SkillGa [6].transform.position);
	}
	/// <summary>
	/// Stores the chosen skill's name in slot 1 and marks slot 1 as the latest save, so
	/// UpdatePlaceUI can clear that skill from other slots.
	/// </summary>
	public void SaveShortcutsSkill1()
	{
		PlayerPrefs.SetString ("Skill1IsShortcuts", myOnClickSkill.ToString());
		myOnClickSkillShortcutsIndex = 1;
		UpdatePlaceUI ();
	}
	public void SaveShortcutsSkill2()
	{
		PlayerPrefs.SetString ("Skill2IsShortcuts", myOnClickSkill.ToString());
		myOnClickSkillShortcutsIndex = 2;
		UpdatePlaceUI ();
	}
	public void SaveShortcutsSkill3()
	{
		PlayerPrefs.SetString ("Skill3IsShortcuts", myOnClickSkill.ToString());
		myOnClickSkillShortcutsIndex = 3;
		UpdatePlaceUI ();
	}
	/// <summary>
	/// With too little gold it only warns; otherwise it learns the skill, subtracts the XML cost,
	/// reports it and closes the menu.
	/// </summary>
	public void LearnSkillButton()
	{
		int tSp = int.Parse (ReturnParamString (myC_property.CharacterType, myOnClickSkill, "学习消耗金币"));
		if (myC_property.Gold < tSp) {
			WarningWindow.ShowWindow ("Warning", "Not enough gold You can not learn skill !");
			return;
		}
		myC_property.LearnSkill (myOnClickSkill);
		myC_property.ReduceGold (tSp);
		WarningWindow.ShowWindow ("Compelete", "Skills to learn success You Can use !" + tSp.ToString() + "Gold");
		HideMenu ();
	}
	public void OnClickSkillIcon(Vector3 myT)
	{
		// The label is filled before the level check, so a locked skill shows its text but no
		// menu.
		int tLevel = int.Parse (ReturnParamString (myC_property.CharacterType , myOnClickSkill , "解锁等级") );

		SkillLab.gameObject.SetActive (true);
		SkillLab.text = "Unlock Level " + tLevel.ToString () + "：" + ReturnParamString (myC_property.CharacterType , myOnClickSkill , "技能说明");
		if (myC_property.C_property.Level < tLevel) {
			return;
		}
		// Unlearned skills get a centred learn button and no shortcut button; learned ones move
		// the learn button to x = -40 and show the shortcut button.
		if (PlayerPrefs.GetString (myOnClickSkill.ToString (), string.Empty) != "Yes") {
			Vector3 temp = LrarnButton.transform.localPosition;
			temp.x = 0f;
			LrarnButton.transform.localPosition = temp;
			ShortcutsButton.SetActive (false);
		} else {
			Vector3 temp = LrarnButton.transform.localPosition;
			temp.x = -40f;
			LrarnButton.transform.localPosition = temp;
			ShortcutsButton.SetActive (true);
		}
		IsLearnSkillTab.SetActive (PlayerPrefs.GetString (myOnClickSkill.ToString (), string.Empty) == "Yes" ? true : false);
		MenuGa.SetActive (true);
		MenuGa.transform.position = myT;
		// The raised depth and 30% alpha on the slot group are undone by HideMenu (depth 12, alpha
		// 1).
		SkillGa [(int)myOnClickSkill].depth = 15;
		SkillOuterGlow [(int)myOnClickSkill].SetActive (true);
		PlaceSkillGa.color = new Color (1f, 1f, 1f, 0.3f);
		for(int i = 0 ; i < PlaceSkillOutGlowGa.Length ; i ++)
		{
			PlaceSkillOutGlowGa [i].SetActive (false);
		}
	}
	public void HideMenu()
	{
		OnClickShortcutsSkillTab.SetActive (false);
		SkillLab.gameObject.SetActive (false);
		MenuGa.SetActive (false);
		SkillGa [(int)myOnClickSkill].depth = 12;
		SkillOuterGlow [(int)myOnClickSkill].SetActive (false);
		for(int i = 0 ; i < PlaceSkillOutGlowGa.Length ; i ++)
		{
			PlaceSkillOutGlowGa [i].SetActive (false);
		}
		PlaceSkillGa.color = new Color (1f, 1f, 1f, 1f);
		SkillExplain.SetActive (false);
		PlaceBoxCollideUI.depth = 17;
	}
	/// <summary>
	/// Opens slot selection: PlaceBoxCollideUI drops to depth 12 and every slot glow turns on.
	/// </summary>
	public void ClickPlaceSkillIcon()
	{
		OnClickShortcutsSkillTab.SetActive (true);
		PlaceBoxCollideUI.depth = 12;
		SkillExplain.SetActive (true);
		PlaceSkillGa.color = new Color (1f, 1f, 1f, 1f);

		for(int i = 0 ; i < PlaceSkillOutGlowGa.Length ; i ++)
		{
			PlaceSkillOutGlowGa [i].SetActive (true);
		}
	}

	/// <summary>
	/// Redraws each slot from its key. Empty slots turn transparent, and another slot holding the
	/// skill just saved is cleared. Example: Skill2 sits in slot 1, then SaveShortcutsSkill3 stores
	/// Skill2 in slot 3; at i = 0 slot 1 matches and is emptied. Ends with HideMenu.
	/// </summary>
	public void UpdatePlaceUI()
	{
		for (int i = 0; i < PlaceSkillIcon.Length; i++) {
			string myCString = PlayerPrefs.GetString ("Skill" + (i + 1).ToString () + "IsShortcuts", string.Empty);
			string myCString2 = string.Empty;

			if (myCString != string.Empty) {

				if (i+1 != myOnClickSkillShortcutsIndex && myCString == PlayerPrefs.GetString ("Skill" + myOnClickSkillShortcutsIndex.ToString () + "IsShortcuts", string.Empty)) {
					PlayerPrefs.SetString ("Skill" + (i + 1) + "IsShortcuts", string.Empty);
					PlaceSkillIcon [i].color = new Color (1f, 1f, 1f, 0f);
				} else {
					PlaceSkillIcon [i].color = new Color (1f, 1f, 1f, 1f);
					// The stored name is parsed back to the enum, so it must match a member name.
					myCString2 = ReturnParamString (myC_property.CharacterType, (CharacterSkillEnum)Enum.Parse (typeof(CharacterSkillEnum), myCString), "图标Name");
					PlaceSkillIcon [i].spriteName = myCString2;
				}
			} else {
				PlaceSkillIcon [i].color = new Color (1f, 1f, 1f, 0f);
			}
		}
		HideMenu ();
	}

	/// <summary>
	/// Maps the type to an element name, then walks root, character, skill (enum name) and param,
	/// returning the first matching InnerText. An unmatched type or level gives string.Empty.
	/// </summary>
	public string ReturnParamString(AtCharacterTypeEnum myType , CharacterSkillEnum mySkill , string param)
	{
		XmlNodeList rootList = xmlDoc.SelectSingleNode ("角色技能攻击").ChildNodes;

		string myC_name = string.Empty;

		switch(myType)
		{
		case AtCharacterTypeEnum.SJS_Man:
			myC_name = "神剑士男";
			break;
		case AtCharacterTypeEnum.SJS_Woman:
			myC_name = "神剑士女";
			break;
		case AtCharacterTypeEnum.MJK_Man:
			myC_name = "萌剑客男";
			break;
		case AtCharacterTypeEnum.MJK_Woman:
			myC_name = "萌剑客女";
			break;
		}

		foreach (XmlElement e1 in rootList)
		{	
			if (e1.Name == myC_name)
			{
				foreach(XmlElement e2 in e1)//讀取角色的資料
				{
					if (e2.Name == mySkill.ToString()) {
						foreach(XmlElement e3 in e2)//讀取技能資料
						{
							if (e3.Name == param) {
								return e3.InnerText;
							}
						}
					}
				}
			}
		}
		return string.Empty;
	}
}
