/*
 * Sits on a child of an enemy, creates that enemy's health bar under CreatePosi in Start, and
 * forwards facing and health updates to it. The Arena scene and boss enemies get no bar, and
 * Update and UpdateBar skip the bar in both cases. InstanceText spawns a detached floating text at
 * CreatePosi's position.
 */
using UnityEngine;

public class HPTextControl : MonoBehaviour
{
    public GameObject HDBarGa;
    public GameObject HDTextGa;
    public Transform CreatePosi;
    private HPBarUI barScript;

    [HideInInspector]
    public Color nameColor = Color.white;//显示名字颜色

    public bool m_isArena;
    /// <summary>
    /// Set only outside the Arena; stays false there.
    /// </summary>
    bool isboss;
    // Use this for initialization
    void Start()
    {
        // The Arena makes no bar; a boss makes none either, so barScript stays null for both and
        // neither updates one.
        if (Application.loadedLevelName == "Arena")
        {
            m_isArena = true;
        }
        else
        {
            // Outside the Arena the parent must carry EnemyProperty.
            EnemyProperty enemy = transform.parent.GetComponent<EnemyProperty>();
            isboss = enemy.IsBoss;
            if (!isboss)
            {
                GameObject a = Instantiate(HDBarGa, Vector3.zero, Quaternion.identity) as GameObject;
                barScript = a.GetComponent<HPBarUI>();
                a.transform.parent = CreatePosi;
                a.name = "Bar";
                a.transform.localPosition = Vector3.zero;
                // The label uses the parent object's name, which InitBarName maps to display text.
                barScript.InitBarName(transform.parent.name, enemy.Level);
                barScript.LaName.color = nameColor;
            }
        }

    }

    void Update()
    {
        if (!isboss)
        {
            // Passes the y component of the localRotation quaternion, not an angle in degrees;
            // UpdateRota uses only its sign.
            if (!m_isArena)            barScript.UpdateRota(transform.parent.transform.localRotation.y);
        }
    }

    public void UpdateBar(int atValue, int maxValue)
    {
        if (!isboss && !m_isArena)
        {
            barScript.UpdateBar(atValue, maxValue);
        }
    }


    public void InstanceText(string hdValue, Color color)
    {
        // Parenting to CreatePosi and then to null places the text at CreatePosi's world position
        // without leaving it attached, so it does not follow the enemy.
        GameObject a = Instantiate(HDTextGa, Vector3.zero, Quaternion.identity) as GameObject;
        a.transform.parent = CreatePosi;
        a.transform.localPosition = Vector3.zero;
        a.transform.parent = null;
        a.name = "HDText";
        a.GetComponent<HPTextUI>().InitHDText(hdValue,color);
    }
}
