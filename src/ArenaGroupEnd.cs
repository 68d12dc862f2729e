/*
 * Fills an end-of-match panel with both fighters' names, levels, points and icons; the player's
 * name comes from PlayerPrefs "NamePlayer".
 */
using UnityEngine;
using System.Collections.Generic;
public class ArenaGroupEnd : MonoBehaviour 
{
	public UnityEngine.UI.Text m_lvPlayer;
	public UnityEngine.UI.Text m_namePlayer;
	
	public UnityEngine.UI.Text m_lvAi;
	public UnityEngine.UI.Text m_nameAi;
	
	public UnityEngine.UI.Text m_pointPlayer;
	public UnityEngine.UI.Text m_pointsAI;
	
	public UnityEngine.UI.RawImage m_iconPlayer;
	public UnityEngine.UI.RawImage m_IconAI;
	public List<Texture2D> m_listIcon;
	
	public void InitUI(string lvPlayer,string lvAI, string nameAI, string pointAI,string pointPlayer)
	{
		m_namePlayer.text = PlayerPrefs.GetString("NamePlayer");
		m_lvPlayer.text = "Lv."+lvPlayer;
		m_lvAi.text = "Lv."+lvAI;
		m_nameAi.text = nameAI;
		m_pointsAI.text = pointAI;
		m_pointPlayer.text = pointPlayer;
	}
	/// <summary>
	/// An id at or past the icon list leaves the current texture unchanged.
	/// </summary>
	public void ShowIconPlayer(int id)
	{
		if(id < m_listIcon.Count)
		{
			m_iconPlayer.texture = m_listIcon[id];
		}
	}
	public void ShowIconAI(int id)
	{
		if(id < m_listIcon.Count)
		{
			m_IconAI.texture = m_listIcon[id];
		}
	}
}
