/*
 * Manages the player's arena icon: Awake registers the singleton and shows the icon saved under
 * PlayerPrefs "IDICon", and Start builds one selectable button per texture in a grid. SelectIcon
 * stores the chosen index, shows it and hides the grid, which OpenChooseIcon shows again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ArenaIcon : MonoBehaviour 
{
	public List<Texture2D> m_listtextureIcon;
	public GameObject m_objIcon;

	public static ArenaIcon Instance;
	public UITexture m_Icon;
	public UIGrid m_posGrid;
	void Awake()
	{
		Instance = this;
		// A saved index at or past the texture list leaves the icon unchanged.
		if(PlayerPrefs.GetInt("IDICon") < m_listtextureIcon.Count)
		{
			m_Icon.mainTexture = m_listtextureIcon[PlayerPrefs.GetInt("IDICon")];
		}
	}
	public void SelectIcon(int id)
	{
		m_posGrid.gameObject.SetActive(false);
		PlayerPrefs.SetInt("IDICon",id);
		m_Icon.mainTexture = m_listtextureIcon[PlayerPrefs.GetInt("IDICon")];
	}
	public void OpenChooseIcon()
	{
		m_posGrid.gameObject.SetActive(true);
	}
	IEnumerator Start () 
	{
		InItButtonIcon();
		Debug.Log("Khoi tao Icon");
		// Waits until end of frame so the new buttons exist before the grid is repositioned.
		yield return new WaitForEndOfFrame();
		m_posGrid.Reposition();
	}
	public void InItButtonIcon()
	{
		if(m_listtextureIcon.Count > 0)
		{
			for(int i = 0; i <m_listtextureIcon.Count; i++)
			{
				GameObject obj = NGUITools.AddChild(m_posGrid.gameObject,m_objIcon);
				obj.GetComponent<UITexture>().mainTexture = m_listtextureIcon[i];
				// Each button is given its list index so a selection can refer back to this
				// texture list.
				obj.GetComponent<IconSelect>().idicon = i;
			}
		}
	}
}
