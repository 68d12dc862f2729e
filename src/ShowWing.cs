/*
 * Shows at most one wing object from m_listWing. In preview mode Start does nothing. With the AI
 * flag it shows the saved idwings value minus one, where 0 means none. Otherwise it maps the saved
 * count of orange weapons to a wing and stores the matching 1-based id in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
public class ShowWing : MonoBehaviour {

    /// <summary>
    /// 翅膀列表
    /// </summary>
    public List<GameObject> m_listWing;
    /// <summary>
    /// 是否预览
    /// </summary>
    public bool m_isDemo = false;
    /// <summary>
    /// 是否使用AI系统
    /// </summary>
    public bool m_isAI = false;



    // Use this for initialization
    void Start () {
        if (m_isDemo)
            return;

        if (m_isAI)
        {
            if (ManageSaveData.m_dataPlayerFight.idwings == 0)
                return;
            ShowWingIndex(ManageSaveData.m_dataPlayerFight.idwings - 1);
        }
            
        else
            ShowWingEquipItems();
    }

    /// <summary>
    /// 隐藏所有翅膀
    /// </summary>
    public void HidenAllWIngs() {
        if (m_listWing.Count > 0)
        {
            foreach (GameObject tmp in m_listWing)
            {
                tmp.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 显示某一个翅膀
    /// </summary>
    /// <param name="index"></param>
    public void ShowWingIndex(int index) {

        HidenAllWIngs();
        // An index at or past Count leaves all wings hidden.
        if (index < m_listWing.Count) { 
           m_listWing[index].SetActive(true);
        }
    }

    public void ShowWingEquipItems() {
        HidenAllWIngs();
        int wingId = PlayerPrefs.GetInt("CountWeaponOrange");
        Debug.Log("C" + wingId);

        // Counts 1–2 map to wing 0, 3 to wing 1, 4–5 to wing 2 and 6 to wing 3; 0 or more than 6
        // leaves all wings hidden and IDWings unchanged.
        if (wingId >= 1 && wingId < 3)
        {
            ShowWingIndex(0);
            PlayerPrefs.SetInt("IDWings", 1);
        }
        else if (wingId == 3)
        {
            ShowWingIndex(1);
            PlayerPrefs.SetInt("IDWings", 2);
        }
        else if (wingId >= 4 & wingId < 6)
        {
            ShowWingIndex(2);
            PlayerPrefs.SetInt("IDWings", 3);
        }
        else if (wingId == 6)
        {
            ShowWingIndex(3);
            PlayerPrefs.SetInt("IDWings", 4);
        }


    }

}
