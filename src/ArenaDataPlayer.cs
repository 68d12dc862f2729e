/*
 * Defines OtherPlayerData, a serializable record of an opponent's stats, identity, arena state and
 * cosmetics, and ArenaDataPlayer, the UI row that shows one such record. A row's labels and icon
 * are filled by LoadUI, and its result, revenge and rank states by the other Show and Load
 * methods. FightNow passes the record to the fight scene through ManageSaveData.m_dataPlayerFight,
 * where AIProperty and AICreateWeapon read it.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class OtherPlayerData
{
	public string Idplayer = string.Empty;
	public int maxHp;
	public int def;
	public int Atk;
	public float CritDamage;
	public float Evansion;
	public float hit;
	public float AtkSpeed;

	public int lv;
	public string name;
	public int points;

	public int idIcon;

	public bool m_isRevenge;
	public string idBattle;

	public int idlvWeapon;
	public int idwings;

	public bool isBoss;
	/// <summary>
	/// Holds the boss's position in the challenge list, not a flag.
	/// </summary>
	public int 	isBossCurr;
	public int WeaponOrange;
	public int rankArena;
}
public class ArenaDataPlayer : MonoBehaviour 
{
	public UILabel m_txtLv;
	public UILabel m_txtname;
	public UILabel m_txtpoits;
	
	public UILabel m_txtresultDefense;
	
	public UILabel m_txtRank;
	
	public OtherPlayerData m_PlayerData;
	public GameObject m_btfight;

	public UITexture m_icon;
	public List<Texture2D> m_listIcon;
	
	public UILabel m_txtbattle;
	
	public GameObject m_iconrank1;
	public GameObject m_iconrank2;
	public GameObject m_iconrank3;
	public GameObject m_gametxtrank;
	
	public GameObject m_bg;
	
	public GameObject m_btrevengeOK;

	public GameObject m_bosslock;
	public void LoadRevengeSuccess()
	{
		m_bg.SetActive(false);
		m_btrevengeOK.SetActive(true);
		m_btfight.SetActive(false);
	}
	public void LoadUI(string lv, string name,string point,string idicon)
	{
		m_txtLv.text = "Lv."+lv;
		m_txtname.text = name;
		m_txtpoits.text = point;
		// idicon must parse as an int; an index at or past the icon list leaves the current
		// texture.
		int id = int.Parse(idicon);
		if(id < m_listIcon.Count)
		{
			m_icon.mainTexture = m_listIcon[id];
		}
	}
	public void showrank(int rank)
	{
		m_btfight.SetActive(false);
		m_gametxtrank.SetActive(true);
		// Ranks 1 to 3 turn on an icon and rank 4 or more writes the number; rank 0 or below shows
		// only the rank panel.
		if(rank == 1)
		{
			m_iconrank1.SetActive(true);
		}
		if(rank == 2)
		{
			m_iconrank2.SetActive(true);
		}
		if(rank == 3)
		{
			m_iconrank3.SetActive(true);
		}
		if(rank >= 4)
		{
			m_txtRank.text = rank.ToString();
		}
	}
	public void FightNow()
	{
		// Fighting needs ArenaMatchUp.PlayerLv of at least 5; otherwise a warning shows if a
		// WarningWindowUI is in the scene.
		if(ArenaMatchUp.PlayerLv >= 5)
		{	
			ManageSaveData.m_isfightArena = true;
			ManageSaveData.m_dataPlayerFight = m_PlayerData;
			// The Loading scene is loaded first, with LoadingStr.LoadingName telling it to go on
			// to Arena.
			LoadingStr.LoadingName = "Arena";
			Application.LoadLevel("Loading");
		}
		else
		{
			WarningWindowUI war = FindObjectOfType<WarningWindowUI>();
			
			if(war != null)
			{
				war.ShowWindow("Can't enter the arena!", "You can not enter the arena, you need to be higher than level 5!");
			}
		}
	}
	public void ShowResultDefend(int id)
	{
		m_txtbattle.text = "Revenge";
		// A value of 1 means the defense failed; any other value counts as a success.
		if(id == 1)
		{
			m_txtresultDefense.text = "Defense Failed";
			
		}
		else
		{
			m_txtresultDefense.text = "Defense Successful";
		}
	}

	public void ShowInforUser()
	{
		// The guard keeps a second click from reloading the panel while it is open.
		if(ArenaInfoUser.Instance.m_showingInfo)
			return;
		ArenaInfoUser.Instance.m_data = m_PlayerData;
		ArenaInfoUser.Instance.ShowInfo();
	}
}
