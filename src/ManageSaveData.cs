/*
 * Seeds PlayerPrefs with first-run values on Awake and exposes the key strings as constants, so
 * other scripts read the same entries. Each HasKey check guards a single key, so a partly written
 * save keeps its values and only gains the missing ones.
 */
using UnityEngine;

/// <summary>
/// Holds the PlayerPrefs key names and arena fight state. Awake writes a default only for keys that
/// are missing, so existing saved values are kept, except SaveFirstTimeIngame: it goes back to 0 at
/// every start, because the saved gear is worn again before the town's bag sets it to 1.
/// </summary>
public class ManageSaveData : MonoBehaviour {
    public const string CountWeaponOrange = "CountWeaponOrange";
    public const string SaveFirstTimeIngame = "SaveFirstTimeIngame";
    public const string NamePlayer = "NamePlayer";
    public const string UniqueID = "UniqueID";
    public const string PointsArena = "PointsArena";
    public const string IDWings = "IDWings";
    public const string IDICon = "IDICon";
    public const string TotalBattleArena = "TotalBattleArena";
    public const string TotalBattleDefend = "TotalBattleDefend";
    public const string TotalWinArena = "TotalWinArena";
    public const string TotalWinDefend = "TotalWinDefend";

    /// <summary>
    /// These static fields are shared by every script and are left untouched by Awake.
    /// m_isfightArena starts false.
    /// </summary>
    public static OtherPlayerData m_dataPlayerFight;
    public static bool m_isfightArena = false;
    public const string BossCurr = "BossCurr";
    public const string BossOpen = "BossOpen";
    public const string Guide1 = "Guide1";
    public const string GuideLv5 = "GuideLv5";
    public const string CountKillEnemy = "CountKillEnemy";
    public const string killenemylevel = "killenemylevel";

    // Use this for initialization
    void Awake () {
     
        // GUIDE
        if (!PlayerPrefs.HasKey(Guide1))
        {
            // Guide and boss progress default to 0 on a fresh install.
            PlayerPrefs.SetInt(Guide1, 0);
        }

        // GUIDE
        if (!PlayerPrefs.HasKey(GuideLv5))
        {
            PlayerPrefs.SetInt(GuideLv5,0);
        }

        // Boss
        if (!PlayerPrefs.HasKey(BossCurr))
        {
            PlayerPrefs.SetInt(BossCurr, 0);
        }

        // Boss
        if (!PlayerPrefs.HasKey(BossOpen))
        {
            PlayerPrefs.SetInt(BossOpen, 0);
        }
        if (!PlayerPrefs.HasKey(CountKillEnemy))
        {
            PlayerPrefs.SetInt(CountKillEnemy, 0);
        }
        if (!PlayerPrefs.HasKey(killenemylevel))
        {
            PlayerPrefs.SetInt(killenemylevel, 0);
        }

        if (!PlayerPrefs.HasKey(CountWeaponOrange))
        {
            PlayerPrefs.SetInt(CountWeaponOrange, 0);
        }
        if (!PlayerPrefs.HasKey(SaveFirstTimeIngame))
        {
            PlayerPrefs.SetInt(SaveFirstTimeIngame, 0);
        }

        // Because it is unconditional, this overrides whatever value the previous session left,
        // including 1.
        PlayerPrefs.SetInt(SaveFirstTimeIngame, 0);

        if (! PlayerPrefs.HasKey (NamePlayer))
        {
            // The integer Random.Range excludes the max, so names run from "Player0" to
            // "Player998", and two installs can get the same one.
            string newName = "Player" + Random.Range(0, 999).ToString();
            PlayerPrefs.SetString (NamePlayer, newName);
        }

        
        if (! PlayerPrefs.HasKey (UniqueID))
        {
            // Joins the prefix, an integer 0–998 and a float 0–999.9 as text. The float's text
            // follows the current culture's decimal separator.
            string newUnique = "Player" + Random.Range(0, 999).ToString() + Random.Range(0.0f, 999.9f).ToString();
            PlayerPrefs.SetString (UniqueID, newUnique);
        }

        if (! PlayerPrefs.HasKey (PointsArena))
        {
            PlayerPrefs.SetInt(PointsArena, 0);
        }
        
        if (! PlayerPrefs.HasKey (IDWings))
        {
            PlayerPrefs.SetInt(IDWings, 0);
        }

        if (! PlayerPrefs.HasKey (IDICon))
        {
            // The icon index is 0–27, from the integer range.
            PlayerPrefs.SetInt (IDICon, Random.Range (0, 28));
        }

        if (! PlayerPrefs.HasKey (TotalBattleArena))
        {
            // The four battle and win counters each get an independent 0–27 roll on first run, not
            // zero.
            PlayerPrefs.SetInt (TotalBattleArena, Random.Range (0, 28));
        }

        if (! PlayerPrefs.HasKey (TotalBattleDefend))
        {
            PlayerPrefs.SetInt (TotalBattleDefend, Random.Range (0, 28));
        }

        if (! PlayerPrefs.HasKey (TotalWinArena))
        {
            PlayerPrefs.SetInt (TotalWinArena, Random.Range (0, 28));
        }

        if (! PlayerPrefs.HasKey (TotalWinDefend))
        {
            PlayerPrefs.SetInt (TotalWinDefend, Random.Range (0, 28));
        }


        // Writes the defaults to disk now, so they persist even if the app exits before Unity's
        // own save.
        PlayerPrefs.Save();
	}
}
