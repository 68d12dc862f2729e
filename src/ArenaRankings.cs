/*
 * Downloads the arena leaderboard whenever the object is enabled and rebuilds an NGUI grid of
 * ranked player rows. The request is a plain GET with no form. The reply goes through the same
 * parsing as the matchup list: it is cut after the last '}', split on ';', and read fifteen fields
 * per row into an ArenaDataPlayer. Rows are numbered from 1 in reply order, and each rebuild
 * destroys the previous rows first.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;
public class ArenaRankings : MonoBehaviour
{
    public string[] onlineHighscore;
    public List<GameObject> m_listtopkill;
    public GameObject m_playertopdata;
    public Transform m_contenTopKill;
    public UIGrid m_grid;
    public UIScrollBar m_scroll;
    /// <summary>
    /// Start offset of the record text. It keeps its previous value when a reply has no '}'.
    /// </summary>
    int sttmove;
    public string serverKeycode = "HashCode123";

    [Header("DATABASE SQL LINKS")]
    public string GetTopPlayersPHP = "http://localhost/tutorial/index.php";
    void Update()
    {
        // Lays out the grid again every frame, on top of the per-row reposition during the build.
        m_grid.Reposition();
    }

    public WWWForm mysqlConnect
    {
        get
        {

            WWWForm form = new WWWForm();
            form.AddField("serverKeycode", serverKeycode);

            return form;
        }
    }
    private string DebugResult(string result)
    {
        string[] resultH = result.Split(new char[] { '|' });
        for (int i = 0; i < resultH.Length; i++)
        {
            Debug.LogWarning(resultH[i]);
        }
        return resultH[0];
    }

    private void OnEnable()
    {
        User_TopPlayers();
    }
    public void User_TopPlayers()
    {
        StartCoroutine(GetTopPlayers());
    }

    IEnumerator GetTopPlayers()
    {
        // Without a form this is a GET, so no server key or player id is sent.
        WWW hs_get = new WWW(GetTopPlayersPHP);
        yield return hs_get;

        if (hs_get.error != null)
        {
            Debug.Log("There was an error getting the high score: " + hs_get.error);
        }
        else
        {
            Debug.Log(hs_get.text);
            string s = hs_get.text;
            Debug.Log(s);
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i].ToString() == "}")
                {
                    sttmove = i + 2;
                }
            }
            // Reading starts two characters after the last '}'. Math.Min turns an offset past the
            // end into an empty substring.
            string sub = s.Substring(Math.Min(sttmove, s.Length));
            onlineHighscore = sub.Split(";"[0]);
            Debug.Log(onlineHighscore);
        }
        // Called after an error as well, reusing whatever onlineHighscore held before.
        GetTopKillPlayer();
    }

    public void GetTopKillPlayer()
    {
        // Old rows are destroyed and forgotten before new ones are added, so a refresh does not
        // stack duplicates.
        foreach (GameObject da in m_listtopkill)
        {
            Destroy(da);

        }
        m_listtopkill.Clear();
        int rank = 1;
        // Each row takes fifteen fields, with the name first and the orange weapon value last.
        // Stopping at Length-1 skips the final element left by a trailing ';'.
        for (int i = 0; i < onlineHighscore.Length - 1; i++)
        {
            GameObject g = NGUITools.AddChild(m_grid.gameObject, m_playertopdata);
            m_grid.Reposition();
            ArenaDataPlayer D = g.GetComponent<ArenaDataPlayer>();
            m_listtopkill.Add(g);
            string name = string.Empty;

            name += onlineHighscore[i] + " ";
            i++;
            string nameO = name;
            string lv = onlineHighscore[i];
            Debug.Log("lv :" + lv);
            i++;
            string points = onlineHighscore[i];
            Debug.Log("Points :" + points);
            i++;
            string hp = onlineHighscore[i];
            Debug.Log("HP :" + hp);
            i++;
            string def = onlineHighscore[i];
            Debug.Log("def :" + def);
            i++;
            string atk = onlineHighscore[i];
            Debug.Log("atk :" + atk);
            i++;
            string atkspeed = onlineHighscore[i];
            Debug.Log("ATKspeed :" + atkspeed);
            i++;
            string crit = onlineHighscore[i];
            Debug.Log("crit :" + crit);
            i++;
            string hit = onlineHighscore[i];
            Debug.Log("hit :" + hit);
            i++;
            string eva = onlineHighscore[i];
            Debug.Log("Eva :" + eva);
            i++;
            string icon = onlineHighscore[i];
            i++;
            string idplayer = onlineHighscore[i];
            i++;
            string idlevelwepon = onlineHighscore[i];
            i++;
            string idwing = onlineHighscore[i];
            i++;
            string Orange = onlineHighscore[i];
            D.LoadUI(lv, nameO, points, icon);
            // The row shows its position and becomes clickable. The same rank is stored in
            // rankArena below, so the third record gets rank 3.
            D.showrank(rank);
            D.GetComponent<UIButton>().enabled = true;
            D.m_PlayerData.Atk = int.Parse(atk);
            // Decimal stats use the invariant culture so a '.' parses the same way in any locale.
            D.m_PlayerData.AtkSpeed = float.Parse(atkspeed, System.Globalization.CultureInfo.InvariantCulture);
            D.m_PlayerData.CritDamage = float.Parse(crit, System.Globalization.CultureInfo.InvariantCulture);
            D.m_PlayerData.maxHp = int.Parse(hp);
            D.m_PlayerData.name = nameO;
            D.m_PlayerData.points = int.Parse(points);
            D.m_PlayerData.def = int.Parse(def);
            D.m_PlayerData.Evansion = float.Parse(eva, System.Globalization.CultureInfo.InvariantCulture);
            D.m_PlayerData.hit = float.Parse(hit, System.Globalization.CultureInfo.InvariantCulture);
            D.m_PlayerData.lv = int.Parse(lv);
            D.m_PlayerData.Idplayer = idplayer;
            D.m_PlayerData.idIcon = int.Parse(icon);
            D.m_PlayerData.idlvWeapon = int.Parse(idlevelwepon);
            D.m_PlayerData.idwings = int.Parse(idwing);
            D.m_PlayerData.WeaponOrange = int.Parse(Orange);
            D.m_PlayerData.rankArena = rank;
            rank ++;
        }
        m_scroll.value = 0;
    }
}
