/*
 * Fills a grid with ten boss challenge rows built from m_listDataBoss, so that list needs at least
 * ten entries. The saved "BossOpen" index splits the rows: those below it show rewards received,
 * those above it are locked with the fight button hidden, and only the row equal to it stays
 * fightable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ArenaChalenBoss : MonoBehaviour 
{
	public GameObject m_preOtherPlayer;
	public UIGrid m_posGrid;
	List<GameObject> m_listOtherPlayer;
	public List<OtherPlayerData> m_listDataBoss;
	void Start () 
	{
		CreatDataBoss();
	}

	public void CreatDataBoss()
	{
		Debug.Log ("GGGG");
		// The grid is repositioned at end of frame, after the rows below have been added.
		StartCoroutine(Repos());
		int id = PlayerPrefs.GetInt("BossOpen");
		for(int i = 0; i < 10;i ++)
		{
			GameObject obj = NGUITools.AddChild(m_posGrid.gameObject,m_preOtherPlayer);
			Debug.Log("Tao Tao Tao");
			// The row holds the list entry itself, since OtherPlayerData is a class, so the boss
			// flags below are also set on m_listDataBoss.
			OtherPlayerData dts = m_listDataBoss[i];
			obj.GetComponent<ArenaDataPlayer>().m_PlayerData = dts;
			// The icon index is random in 0 to 44.
			obj.GetComponent<ArenaDataPlayer>().LoadUI(dts.lv.ToString(),dts.name,dts.points.ToString(),Random.Range(0,45).ToString());
			obj.GetComponent<ArenaDataPlayer>().m_PlayerData.isBoss = true;
			obj.GetComponent<ArenaDataPlayer>().m_PlayerData.isBossCurr = i;
			if(i < id)
			{
				obj.GetComponent<ArenaDataPlayer>().m_txtresultDefense.text = "Rewards received!";
			}
			if(i > id)
			{
				obj.GetComponent<ArenaDataPlayer>().m_bosslock.SetActive(true);
				obj.GetComponent<ArenaDataPlayer>().m_btfight.SetActive(false);
			}
		}
	}
	IEnumerator Repos()
	{
		yield return new WaitForEndOfFrame();
		m_posGrid.Reposition();
	}
}
