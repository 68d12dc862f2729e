/*
 * Reports arena outcomes to a server. Each public method starts a coroutine that builds a form
 * from mysqlConnect, adds a methodName and its own fields, posts it to one of three configurable
 * URLs, waits for the reply and logs it. The player's own id comes from the PlayerPrefs key
 * UniqueID and the opponent's from ManageSaveData.m_dataPlayerFight, so that fight data must be
 * set before an upload.
 */
using System;
using UnityEngine;
using System.Collections;
public class ArenaLoadseverResult : MonoBehaviour
{
    public string[] onlineHighscore;
    public string idPlayerDeffend;
    public string serverKeycode = "HashCode123";
	
	[Header("DATABASE SQL LINKS")]
	public string UploadPointUserPHP = "http://localhost/tutorial/index.php";
	public string UploadDefendPHP   = "http://localhost/tutorial/index.php";
    public string UploadRevengePHP = "http://localhost/tutorial/index.php";
    /// <summary>
    /// Builds a new form on every read, carrying only the server key, so each upload adds its
    /// fields to its own form.
    /// </summary>
    public WWWForm mysqlConnect
	{
		get
		{	
            
            WWWForm form = new WWWForm();
            form.AddField("serverKeycode", serverKeycode);
			
			return form;
		}
	}

    /// <summary>
    /// Splits the reply on '|', logs every piece as a warning and returns the first piece. A reply
    /// with no '|' comes back whole.
    /// </summary>
    private string DebugResult(string result)
    {
        string[] resultH = result.Split(new char[] { '|' });
        for (int i = 0; i < resultH.Length; i++)
        {
            Debug.LogWarning(resultH[i]);
        }
        return resultH[0];
    }

    public void User_UploadDefend(int m_result)
    {
        StartCoroutine(UploadDefend(m_result));
    }
    IEnumerator UploadDefend(int result)
    {
        WWWForm setForm = mysqlConnect;
        setForm.AddField("methodName", "UploadScore");
        setForm.AddField("set_iduserFight", PlayerPrefs.GetString("UniqueID"));
        setForm.AddField("set_iduserD", ManageSaveData.m_dataPlayerFight.Idplayer);
        setForm.AddField("set_result", result);
        WWW database = new WWW(UploadDefendPHP, setForm);
        yield return database;
        Debug.Log("OOOO");
        Debug.Log(database.text);
        DebugResult(database.text);
        // Only a reply that is exactly Success is logged as OK; nothing else acts on the result.
        if (database.text == "Success")
        {
            Debug.Log(" OK");
        }
    }

    public void UploadPoint(string iduser,int point)
    {
        StartCoroutine(User_UploadPoint(iduser,point));
    }
    IEnumerator User_UploadPoint(string id,int p)
    {
        WWWForm setForm = mysqlConnect;
        setForm.AddField("methodName", "UploadScore");
        setForm.AddField("set_iduser", id);
        setForm.AddField("set_Points", p);
        WWW database = new WWW(UploadPointUserPHP, setForm);
        yield return database;
        Debug.Log("OOOO");
        Debug.Log(database.text);
        DebugResult(database.text);
        if (database.text == "Success")
        {
            Debug.Log(" OK");
        }
    }

    public void User_UploadRevenge(int m_result, string idbattle, int revenge)
    {
        StartCoroutine(UploadRevenge(m_result, idbattle, revenge));
    }
    /// <summary>
    /// Unlike the defend upload, this one also sends the battle id and the revenge flag alongside
    /// the result.
    /// </summary>
    IEnumerator UploadRevenge(int result,string idb,int reven)
    {
        WWWForm setForm = mysqlConnect;
        setForm.AddField("methodName", "UploadScore");
        setForm.AddField("set_idbattle", idb);
        setForm.AddField("set_resultRevegen", reven);
        setForm.AddField("set_iduserFight", PlayerPrefs.GetString("UniqueID"));
        setForm.AddField("set_iduserD", ManageSaveData.m_dataPlayerFight.Idplayer);
        Debug.Log("ID player Deffend :" + ManageSaveData.m_dataPlayerFight.Idplayer);
        setForm.AddField("set_result", result);
        WWW database = new WWW(UploadRevengePHP, setForm);
        yield return database;
        Debug.Log("OOOO");
        Debug.Log(database.text);
        DebugResult(database.text);
        if (database.text == "Success")
        {
            Debug.Log(" OK");
        }
    }
}
