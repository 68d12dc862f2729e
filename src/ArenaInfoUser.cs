/*
 * Shows a pop-up with an opponent's stats, rank, icon, weapon and wings.
 * ArenaDataPlayer.ShowInforUser sets m_data and calls ShowInfo through the singleton, and
 * m_showingInfo blocks a second open. Update closes the panel and hides the model on any left
 * mouse press.
 */
using UnityEngine;
using System.Collections.Generic;
public class ArenaInfoUser : MonoBehaviour 
{
	public UILabel m_txtName;
	public UILabel m_txtLv;
	public UILabel txtHP;
	public UILabel txtDamage;
	public UILabel txtArmor;
	public UILabel txtEvasion;
	public UILabel txtATKspped;
	public UILabel txtCrit;
	public UILabel txtHit;
	
	public OtherPlayerData m_data;
	public GameObject m_ModelCharacter;
	public GameObject panelinfo;

	public static ArenaInfoUser Instance;
	public AICreateWeapon m_character;
	public ShowWing m_showwings;

	public UILabel m_txtRank;
	public UITexture m_iconrank;

	public Texture2D m_imgrank1;
	public Texture2D m_imgrank2;
	public Texture2D m_imgrank3;

	public bool m_showingInfo = false;
	public List<Texture2D> m_listIcon;
	public  UITexture m_iconplayer;
	void Awake()
	{
		Instance = this;
	}
	public void ShowInfo()
	{
		m_showingInfo = true;
		panelinfo.SetActive(true);
		// The preview character's weapon is rebuilt from the opponent's weapon level and orange
		// flag.
		m_character.UpdateWeaponModel(m_data.idlvWeapon,m_data.WeaponOrange);
		m_txtName.text = m_data.name;
		m_txtLv.text = "Lv."+m_data.lv.ToString();
		txtHP.text  = m_data.maxHp.ToString();
		txtDamage.text = m_data.Atk.ToString();
		txtArmor.text = m_data.def.ToString();
		txtEvasion.text = TransitionStr(m_data.Evansion);
		txtATKspped.text = TransitionStr(m_data.AtkSpeed);
		txtCrit.text = TransitionStr(m_data.CritDamage);
		txtHit.text = TransitionStr(m_data.hit);
		ShowRank(m_data.rankArena);
		// idwings 0 means no wings; any higher value n shows wing index n-1.
		if(m_data.idwings >0)
		{
			m_showwings.ShowWingIndex(m_data.idwings-1);
		}
		else
		{
			m_showwings.HidenAllWIngs();
		}

		m_ModelCharacter.SetActive(true);
		if(m_data.idIcon < m_listIcon.Count)
		{
			m_iconplayer.mainTexture = m_listIcon[m_data.idIcon];
		}
	}
	/// <summary>
	/// Ranks 1 to 3 show a rank image; rank 4 or more hides it and shows the number; other values
	/// keep the icon with the previous texture.
	/// </summary>
	void ShowRank(int rank)
	{
		m_txtRank.text = string.Empty;
		m_iconrank.gameObject.SetActive(true);
		if(rank == 1)
		{
			m_iconrank.mainTexture = m_imgrank1;
		}
		if(rank == 2)
		{
			m_iconrank.mainTexture = m_imgrank2;

		}
		if(rank == 3)
		{
			m_iconrank.mainTexture = m_imgrank3;

		}
		if(rank >= 4)
		{
			m_iconrank.gameObject.SetActive(false);
			m_txtRank.text = rank.ToString();
		}

	}
	/// <summary>
	/// Turns a fraction into a percent with two decimals: 0.125 becomes "12.50%".
	/// </summary>
	string TransitionStr(float ValueStr)
	{
		string stringValue = string.Empty ;
		ValueStr *=100;
		stringValue+=ValueStr.ToString("f2");
		stringValue +="%";
		return stringValue;
	}
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			m_showingInfo =false;
			panelinfo.gameObject.SetActive(false);
			m_ModelCharacter.SetActive(false);

		}
	}

}
