/*
 * Lists past defense battles from a server each time the object is enabled. GetMatchupPlayers
 * posts the server keycode, a method name and the saved "UniqueID" to MatchupPHP, cuts the reply
 * to the text after its last '}' and splits it on ';' into onlineHighscore. GetTopKillPlayer then
 * clears the old rows and reads that array in records of 18 fields, creating one ArenaDataPlayer
 * row per record and filling its display and its OtherPlayerData for a revenge fight. Update
 * repositions the grid every frame.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System;
using System.Collections.Generic;
public class ArenaHistorDefend : MonoBehaviour 
{
	public GameObject m_preOtherPlayer;
	public UIGrid m_posGrid;
	public List<GameObject> m_listOtherPlayer;
	/// <summary>
	/// Start index of the payload in the reply; it is not reset between requests, so a reply with
	/// no '}' reuses the previous value, initially 0.
	/// </summary>
	private int sttmove;

	public string serverKeycode = "YOUR_SERVER_KEYCODE";
	
	[Header("DATABASE SQL LINKS")]
	public string MatchupPHP = "http://localhost/tutorial/index.php";
	public UIScrollBar m_scroll;
	void OnEnable()
	{
		this.User_Matchup();
	}

	public void FindMathup()
	{
	}
	void Update()
	{
		m_posGrid.Reposition();
	}
	/* DON'T TOUCH ANYTHING BELOW! */

	public WWWForm mysqlConnect{
		get
		{
			// A new form is built on each access, so fields added by one request do not carry into
			// the next.
			WWWForm newRegister = new WWWForm();
			newRegister.AddField ("serverKeycode", serverKeycode);
			return newRegister;
		}
	}
	private string DebugResult(string result){
		// Logs each '|'-separated part as a warning and returns the first.
		string[] debugList = result.Split(new char[]{ '|' });
		for (int i = 0; i < debugList.Length; i++) {
			Debug.LogWarning (debugList [i]);
		}
		return debugList [0];
	}

	// CODING ZONE!
	//get user list
	public void User_Matchup()
	{
		StartCoroutine (GetMatchupPlayers ());
	}
	public string[] onlineHighscore;
	IEnumerator GetMatchupPlayers()
	{
		WWWForm matchupList = this.mysqlConnect;
		matchupList.AddField ("methodName", "UploadScore");
		matchupList.AddField ("set_iduser",PlayerPrefs.GetString("UniqueID"));
		WWW downloadMatchupData = new WWW (MatchupPHP, matchupList);
		yield return downloadMatchupData;
		if (downloadMatchupData.error != null) {
			Debug.Log ("There was an error getting the high score: " + downloadMatchupData.error);
		} else {
			Debug.Log(downloadMatchupData.text);
			string s = downloadMatchupData.text;
			Debug.Log(s);
			for(int i =0; i< s.Length;i++)
			{
				// The last '}' wins; the payload starts two characters after it, and Math.Min
				// keeps Substring within the string.
				if(s[i].ToString() == "}")
				{
					sttmove = i+2;

				}
			}
			string datafinal = s.Substring(Math.Min(sttmove, s.Length));
			onlineHighscore = datafinal.Split(";"[0]);
		}
		GetTopKillPlayer();
	}
	public void GetTopKillPlayer()
	{
		foreach(GameObject obj in m_listOtherPlayer)
		{
			Destroy(obj);
		}
		m_listOtherPlayer.Clear();
		int atPosGird = 1;
		// Each pass reads entries i to i+17, and the loop's own i++ moves to the next record; the
		// Length-1 bound skips the final entry, which is empty when the reply ends with ';'.
		for(int i = 0; i < onlineHighscore.Length-1; i++)
		{
			GameObject obj = NGUITools.AddChild(m_posGrid.gameObject,m_preOtherPlayer);
			ArenaDataPlayer dataPlayer = obj.GetComponent<ArenaDataPlayer>();
			m_listOtherPlayer.Add(obj);
			string str = string.Empty;
			// The name is kept with a space appended, and that spaced text is what LoadUI and the
			// stored name receive.
			str += onlineHighscore[i]+" ";
			i++;
			string name = str;
			
			string lv = onlineHighscore[i];
			Debug.Log("lv :"+lv);
			i++;
			string points = onlineHighscore[i];
			Debug.Log("Points :"+points);
			i++;
			string HP = onlineHighscore[i];
			Debug.Log("HP :"+HP);
			i++;
			string def = onlineHighscore[i];
			Debug.Log("def :"+def);
			i++;
			string atk = onlineHighscore[i];
			Debug.Log("atk :"+atk);
			i++;
			string ATKspeed = onlineHighscore[i];
			Debug.Log("ATKspeed :"+ATKspeed);
			i++;
			string crit = onlineHighscore[i];
			Debug.Log("crit :"+crit);
			i++;
			string hit = onlineHighscore[i];
			Debug.Log("hit :"+hit);
			i++;
			string Eva = onlineHighscore[i];
			Debug.Log("Eva :"+Eva);
			i++;
			string idicon = onlineHighscore[i];
			i++;
			string idplayer = onlineHighscore[i];
			Debug.Log("idplayer :"+idplayer);
			i++;
			//result 
			string m_isdefense = onlineHighscore[i];

			//is revenge
			i++;
			string m_isReenge = onlineHighscore[i];

			i++;
			string m_idbattle = onlineHighscore[i];

			i++;
			//idWeapon
			string idlvWeapon = onlineHighscore[i];

			//idWings
			i++;
			string idwings = onlineHighscore[i];


			i++;
			string weaponOrange = onlineHighscore[i];
			dataPlayer.LoadUI(lv,str,points,idicon);
			dataPlayer.ShowResultDefend(int.Parse(m_isdefense));
			if(int.Parse(m_isReenge) == 1)
			{
				dataPlayer.LoadRevengeSuccess();
			}
			dataPlayer.m_PlayerData.Atk = int.Parse(atk);
			dataPlayer.m_PlayerData.AtkSpeed = float.Parse(ATKspeed, System.Globalization.CultureInfo.InvariantCulture);
			dataPlayer.m_PlayerData.CritDamage = float.Parse(crit,System.Globalization.CultureInfo.InvariantCulture);
			dataPlayer.m_PlayerData.maxHp = int.Parse(HP);
			dataPlayer.m_PlayerData.name = str;
			dataPlayer.m_PlayerData.points = int.Parse(points);
			dataPlayer.m_PlayerData.def = int.Parse(def);
			dataPlayer.m_PlayerData.Evansion = float.Parse(Eva,System.Globalization.CultureInfo.InvariantCulture);
			dataPlayer.m_PlayerData.hit = float.Parse(hit,System.Globalization.CultureInfo.InvariantCulture);
			dataPlayer.m_PlayerData.lv = int.Parse(lv);
			dataPlayer.m_PlayerData.Idplayer = idplayer;
			dataPlayer.m_PlayerData.idIcon = int.Parse(idicon);
			// Every row from this list is marked as a revenge match and carries its battle id.
			dataPlayer.m_PlayerData.m_isRevenge = true;
			dataPlayer.m_PlayerData.idBattle = m_idbattle;
			dataPlayer.m_PlayerData.idlvWeapon = int.Parse(idlvWeapon);
			dataPlayer.m_PlayerData.idwings = int.Parse(idwings);
			dataPlayer.m_PlayerData.WeaponOrange = int.Parse(weaponOrange);
			atPosGird ++;
		}
		// Scrolls the list back to the top after rebuilding.
		m_scroll.value = 0;
	}
}
