/*
 * Runs the player's on-screen display: HP and MP bars, each with a trailing back bar, the EXP
 * fill, the level and potion-count labels, the shortcut skill icons, the portrait, and floating
 * text spawned at the character. Start finds scene objects by name, sets the portrait, and fills
 * the skill icons from PlayerPrefs. Other code pushes new values through the Update* methods.
 * Update then moves each back bar toward its front bar every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterHDTextControl : MonoBehaviour
{
	// 招式显示
	public UISprite[] ShortcutsSkillIcon;

	// ui介面元素
	public UIProgressBar HPBar;
	public UIProgressBar HPBarBack;
	public UIProgressBar MPBar;
	public UIProgressBar MPBarBack;
	public UISprite EXPSprite;
	public UILabel LevelLabel;
	public UILabel HPLabel;
	public UILabel MPLabel;
	public UILabel HPCountLabel;
	public UILabel MPCountLabel;
	public GameObject HDTextGa;
	/// <summary>
	/// Bar fraction drained per second; with 1, a back bar at 0.8 catching a front bar at 0.5 takes
	/// 0.3 seconds.
	/// </summary>
	public float BarBackReduceSpeed = 1; // 背景血条的减少速度

	private Transform atCharacterTransform;
	private CharacterControl myC_control;

	// 临时
	public List<Texture2D> m_listIcon;//新做的头像
	public UITexture m_imgicon;//选择后的头像


	void Start ()
	{
		// Needs scene objects named "_InitCharacter" and "CharacterControl"; GameObject.Find
		// returns null when none exists, so GetComponent would then throw.
		atCharacterTransform = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>().CharacterPrefab.transform;
		myC_control = GameObject.Find("CharacterControl").GetComponent<CharacterControl>();

		// A stored index at or past the end of the list leaves the portrait texture as it was.
		if (PlayerPrefs.GetInt("IDICon") < m_listIcon.Count) {
			m_imgicon.mainTexture = m_listIcon[PlayerPrefs.GetInt("IDICon")];
		}




		// 竞技场关卡没有快捷技能栏
		if (Application.loadedLevelName == "Arena")
		{
			// Arena hides the EXP fill and returns early, so the shortcut icons keep their
			// authored state.
			EXPSprite.gameObject.SetActive(false);
			return;
		}

		for (int i=0; i<ShortcutsSkillIcon.Length; i++)
		{
			// 换算到PlayerPrefs内的对应常量
			string _Key = PlayerPrefs.GetString ("Skill"+(i+1)+"IsShortcuts");
			// Slot i reads key "Skill{i+1}IsShortcuts" (slot 0 reads "Skill1IsShortcuts"); an
			// empty result hides that slot.
			if (_Key != string.Empty)
			{
				ShortcutsSkillIcon[i].spriteName = myC_control.myC_AttackControl.ReturnParamString (myC_control.myC_property.CharacterType, _Key, "图标Name");
			}
			else
			{
				ShortcutsSkillIcon[i].gameObject.SetActive (false);
			}
		}
	}


	void Update ()
	{
		// HP条
		if (HPBar.value < HPBarBack.value)
		{
			// The back bar drains linearly but may overshoot below the front by one step; e.g.
			// front 0.5, back 0.52, step 0.05 gives 0.47, and the next frame snaps it back to 0.5.
			HPBarBack.value -= Time.deltaTime * BarBackReduceSpeed;
		}
		else
		{
			HPBarBack.value = HPBar.value;
		}

		// MP条
		if (MPBar.value < MPBarBack.value)
		{
			MPBarBack.value -= Time.deltaTime * BarBackReduceSpeed;
		}
		else
		{
			MPBarBack.value = MPBar.value;
		}

		// 防止？ NGUI值为0时，报的错
		HPBar.foregroundWidget.gameObject.SetActive (HPBar.value==0?false:true);
		HPBarBack.foregroundWidget.gameObject.SetActive (HPBarBack.value==0?false:true);
		MPBar.foregroundWidget.gameObject.SetActive (MPBar.value==0?false:true);
		MPBarBack.foregroundWidget.gameObject.SetActive (MPBarBack.value==0?false:true);
	}

	/// <summary>
	/// 更新HP资讯
	/// </summary>
	public void UpdateHPBar(int atValue, int maxValue)
	{
		// The ratio sets the fill, e.g. 30/120 gives 0.25 and label "30/120"; a maxValue of 0
		// makes the float division yield infinity or NaN.
		HPBar.value = (float)atValue / (float)maxValue;
		HPLabel.text = atValue + "/" + maxValue;
	}

	/// <summary>
	/// 更新MP资讯
	/// </summary>
	public void UpdateMPBar(int atValue, int maxValue)
	{
		MPBar.value = (float)atValue / (float)maxValue;
		MPLabel.text = atValue + "/" + maxValue;
	}

	/// <summary>
	/// 更新HP药水数量
	/// </summary>
	public void UpdateHPCount(int val)
	{
		HPCountLabel.text = "X" + val;
	}

	/// <summary>
	/// 更新MP药水数量
	/// </summary>
	public void UpdateMPCount(int val)
	{
		MPCountLabel.text = "X" + val;
	}

	/// <summary>
	/// 更新EXP条
	/// </summary>
	public void UpdateEXPBar(int atValue, int maxValue)
	{
		EXPSprite.fillAmount = (float)atValue / (float)maxValue;
	}

	/// <summary>
	/// UI上的Level
	/// </summary>
	public void UpdateLevelUI(int atValue)
	{
		LevelLabel.text = "LV." + atValue;
	}

	/// <summary>
	/// 显示涨损血UI
	/// </summary>
	public void InstanceText(string textStr, Color color)
	{
		// Setting the parent and then clearing it places the copy 0.5 units up in the character's
		// local space, then detaches it so it stays at that world spot.
		GameObject _HDText = Instantiate (HDTextGa, Vector3.zero, Quaternion.identity) as GameObject;

		// 设置子物件
		_HDText.transform.parent = atCharacterTransform;
		_HDText.transform.localPosition = new Vector3 (0, 0.5f, 0);
		_HDText.transform.parent = null;
		_HDText.name = "HDText";

		// The HDTextGa prefab must carry an HPTextUI component.
		_HDText.GetComponent<HPTextUI> ().InitHDText (textStr, color);
	}
}
