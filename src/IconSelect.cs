/*
 * Saves the chosen icon id and passes it to ArenaIcon's instance.
 */
using UnityEngine;

public class IconSelect : MonoBehaviour
{
    public int idicon;
    public void SellectIcon()
    {
        PlayerPrefs.SetInt("IDICon", idicon);
        ArenaIcon.Instance.SelectIcon(idicon);
    }
}
