/*
 * Runs one arena fight from countdown to result. Start counts down on a text, then lets both the
 * player's CharacterControl and the AIcontroller attack, and records whether this is a revenge
 * fight. EndGame stops both sides, fades the HUD and shows victory or defeat. For a normal fight
 * it reports the result and point changes through ArenaLoadseverResult; for a boss it grants a
 * one-time gold reward. LoadScene goes to the preparation scene through the loading scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BattleArenaControll : MonoBehaviour
{
    public CharacterControl m_charControll;
    public AIcontroller m_AiControll;
    public Text m_txtcount;
    /// <summary>
    /// Set in Awake, so the instance that woke last is the one others reach.
    /// </summary>
    public static BattleArenaControll Instance;
    public GameObject m_groupData;
    public GameObject m_imgVictory;
    public GameObject m_imgLose;
    public ArenaLoadseverResult m_loadresult;
    public ArenaGroupEnd m_groupEnd;
    public CharacterProperty m_charproperty;
    /// <summary>
    /// 1 for a revenge fight, otherwise 0; sent as the revenge flag in the upload.
    /// </summary>
    public int revengen;
    [Header("Boss")]
    public GameObject m_bosspanel;
    [Header("Boss")]
    public GameObject m_panelPlayerData;
    [Header("Boss")]
    public GameObject m_paneplayerarena;
    public Text m_txtGold;
    private AudioSource m_audiosource;
    public AudioClip m_clipwin;
    public AudioClip m_clipLose;
    void Awake()
    {
        m_audiosource = GetComponent<AudioSource>();
        Instance = this;
        m_groupEnd = GetComponent<ArenaGroupEnd>();

    }
    /// <summary>
    /// The countdown lasts 3.7 seconds in all (1+1+1+0.5+0.2) before either side may attack.
    /// </summary>
    IEnumerator Start()
    {

        yield return new WaitForSeconds(1);
        m_txtcount.text = "3";
        yield return new WaitForSeconds(1);
        m_txtcount.text = "2";
        yield return new WaitForSeconds(1);
        m_txtcount.text = "1";
        yield return new WaitForSeconds(0.5f);
        m_txtcount.text = "Start!";
        yield return new WaitForSeconds(0.2f);
        m_txtcount.gameObject.SetActive(false);
        m_charControll.isPressAttack = true;
        // m_AiControll and m_charproperty are assigned only here, after the countdown. EndGame
        // therefore expects the countdown to have finished unless the inspector set them.
        m_AiControll = FindObjectOfType<AIcontroller>();
        m_charproperty = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>();
        m_AiControll.isPressAttack = true;
        if (ManageSaveData.m_dataPlayerFight.m_isRevenge)
        {
            revengen = 1;
        }
        else
        {
            revengen = 0;
        }
    }

    public void EndGame(bool win)
    {
        // Fades the HUD overlay from transparent to black by setting the tween range before
        // playing it.
        m_charControll.HUDEffect.color = new Color(0, 0, 0);
        m_charControll.HUDEffect.GetComponent<TweenAlpha>().from = 0f;
        m_charControll.HUDEffect.GetComponent<TweenAlpha>().to = 1f;
        m_charControll.HUDEffect.GetComponent<UIPlayTween>().Play(true);
        m_charControll.isPressAttack = false;
        m_AiControll.isPressAttack = false;
        Debug.Log("Load Data");
        if (ManageSaveData.m_dataPlayerFight.isBoss)
        {
            m_panelPlayerData.SetActive(true);
            m_paneplayerarena.SetActive(false);
            m_bosspanel.SetActive(false);
        }
        // The player's icon comes from the IDICon key that IconSelect writes.
        m_groupEnd.ShowIconPlayer(PlayerPrefs.GetInt("IDICon"));
        m_groupEnd.ShowIconAI(ManageSaveData.m_dataPlayerFight.idIcon);
        if (win)
        {
            m_audiosource.PlayOneShot(m_clipwin);
            m_imgVictory.SetActive(true);
            if (!ManageSaveData.m_dataPlayerFight.isBoss)
            {
                
                // A revenge win reports with the battle id; any other win reports as a defend
                // result.
                if(revengen == 1)
                {
                    m_loadresult.User_UploadRevenge(1, ManageSaveData.m_dataPlayerFight.idBattle, revengen);
                }
                else
                {

                    m_loadresult.User_UploadDefend(1);
                }
                int pointAdd = 10;
                int mypoint = PlayerPrefs.GetInt("PointsArena");

                int otherpoint = ManageSaveData.m_dataPlayerFight.points;
                // A win earns 10 points within 50 of a weaker opponent and 5 beyond that. Against
                // an equal or stronger opponent it earns 15 within 50 and 20 beyond. Example: a
                // player at 1000 beating one at 1100 gains 20, uploading 1020 for the player and
                // 1080 for the opponent.
                if (mypoint > otherpoint)
                {
                    if ((mypoint - otherpoint) <= 50)
                    {
                        pointAdd = 10;
                    }
                    else
                    {
                        pointAdd = 5;
                    }
                }
                else
                {
                    if ((otherpoint - mypoint) <= 50)
                    {
                        pointAdd = 15;
                    }
                    else
                    {
                        pointAdd = 20;
                    }
                }
                int pointFinal = PlayerPrefs.GetInt("PointsArena") + pointAdd;
                m_loadresult.UploadPoint(PlayerPrefs.GetString("UniqueID"), pointFinal);
                string txtpoint = pointFinal + "(+" + pointAdd.ToString() + ")";
                // The opponent loses the same amount but never drops below 0; at 0 its text shows
                // just 0.
                int pointFinalOther = ManageSaveData.m_dataPlayerFight.points - pointAdd;
                if (pointFinalOther <= 0)
                {
                    pointFinalOther = 0;
                }
                m_loadresult.UploadPoint(ManageSaveData.m_dataPlayerFight.Idplayer, pointFinalOther);
                string txtpointOther = pointFinalOther + "(-" + pointAdd.ToString() + ")";
                if (pointFinalOther <= 0)
                {
                    txtpointOther = "0";
                }
                m_groupEnd.InitUI(m_charproperty.C_property.Level.ToString(), ManageSaveData.m_dataPlayerFight.lv.ToString(), ManageSaveData.m_dataPlayerFight.name, txtpointOther, txtpoint);
            }
            else
            {
                m_groupEnd.InitUI(m_charproperty.C_property.Level.ToString(), ManageSaveData.m_dataPlayerFight.lv.ToString(), ManageSaveData.m_dataPlayerFight.name, "0", "0");
                int boosopen = PlayerPrefs.GetInt("BossOpen");
                // The gold reward is paid only when BossOpen equals this boss's index, and
                // BossOpen then moves on, so a repeat win on the same boss gets only the message.
                // A level 7 boss pays 7000 gold.
                if (boosopen == ManageSaveData.m_dataPlayerFight.isBossCurr)
                {
                    PlayerPrefs.SetInt("BossOpen", boosopen + 1);
                    int gold = ManageSaveData.m_dataPlayerFight.lv * 1000;
                    m_txtGold.text = "+ " + gold.ToString() + " gold";
                    m_charproperty.AddGold(gold);
                }
                else
                {
                    m_txtGold.text = "You received this boss reward!";
                }
                   
            }
        }
        else
        {
            m_imgLose.SetActive(true);
            m_audiosource.PlayOneShot(m_clipLose);
            if (!ManageSaveData.m_dataPlayerFight.isBoss)
            {
                // A loss reports through the defend upload with result 0, whether or not the fight
                // was a revenge.
                m_loadresult.User_UploadDefend(0);
                int pointAdd = 10;
                int mypoint = PlayerPrefs.GetInt("PointsArena");
                
                int otherpoint = ManageSaveData.m_dataPlayerFight.points;
                // Mirror of the win table: losing to a stronger opponent costs 10 within 50 points
                // and 5 beyond, and losing to an equal or weaker one costs 15 and 20. Example: a
                // player at 1100 losing to one at 1000 drops to 1080, while the opponent rises to
                // 1020.
                if (otherpoint > mypoint)
                {
                    if ((otherpoint - mypoint) <= 50)
                    {
                        pointAdd = 10;
                    }
                    else
                    {
                        pointAdd = 5;
                    }
                }
                else
                {
                    if ((mypoint - otherpoint) <= 50)
                    {
                        pointAdd = 15;
                    }
                    else
                    {
                        pointAdd = 20;
                    }
                }
                int pointFinal = PlayerPrefs.GetInt("PointsArena") - pointAdd;
                Debug.Log("Point " + PlayerPrefs.GetInt("PointsArena"));
                // The player's points are floored at 0, and the displayed text becomes just 0 in
                // that case. The opponent's gain has no cap.
                if (pointFinal <= 0)
                {
                    pointFinal = 0;
                }
                m_loadresult.UploadPoint(PlayerPrefs.GetString("UniqueID"), pointFinal);
                string txtpoint = pointFinal + "(-" + pointAdd.ToString() + ")";
                if(pointFinal <= 0)
                {
                    txtpoint = "0";
                }
                int pointFinalOther = ManageSaveData.m_dataPlayerFight.points + pointAdd;
                m_loadresult.UploadPoint(ManageSaveData.m_dataPlayerFight.Idplayer, pointFinalOther);
                string txtpointOther = pointFinalOther + "(+" + pointAdd.ToString() + ")";
                m_groupEnd.InitUI(m_charproperty.C_property.Level.ToString(), ManageSaveData.m_dataPlayerFight.lv.ToString(), ManageSaveData.m_dataPlayerFight.name, txtpointOther, txtpoint);
            }
            else
            {
                m_groupEnd.InitUI(m_charproperty.C_property.Level.ToString(), ManageSaveData.m_dataPlayerFight.lv.ToString(), ManageSaveData.m_dataPlayerFight.name, "0", "0");
            }
                
        }
        m_groupData.SetActive(true);
    }
    public void LoadScene()
    {
        // Stores the target scene name in LoadingStr.LoadingName before switching to the Loading
        // scene.
        LoadingStr.LoadingName = "GamePrepare";
        Application.LoadLevel("Loading");
    }
}
