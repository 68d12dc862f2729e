/*
 * Searches for a ReClothes every frame until one is found, then looks it up once more on the next
 * frame, logs, and stops searching.
 */
using UnityEngine;

public class LoadWeaponInLevel : MonoBehaviour
{
    public ReClothes m_clo;
    bool m_first;
    void Update()
    {
        if (m_clo == null)
        {
            m_clo = FindObjectOfType<ReClothes>();
        }
        else
        {
            if (!m_first)
            {
                if (m_clo != null)
                {
                    m_first = true;
                    m_clo = FindObjectOfType<ReClothes>();
                    Debug.Log("Nw");
                }
            }

        }
    }


}
