using System.Collections;
using UnityEngine;
using System.Collections.Generic;
// Basic's
public class PlayerInfor : MonoBehaviour {
	public UILabel m_Ranks;
	public UILabel m_name;
	public UILabel m_Atk;
	public UILabel m_Health;
	/// <summary>
	/// Fills one leaderboard row; Lv "5" and name "Ann " give the name label "Lv5:Ann ".
	/// </summary>
	public void UpdateInfor(string rank , string name , string atk , string Hp, string Lv)
	{
		m_Ranks.text = rank;
		m_Atk.text = atk;
		m_Health.text = Hp;
		m_name.text = "Lv"+Lv + ":" + name;
	}
}


// GET AND UPLOADA DATABASE
public class UpAndLoadData : MonoBehaviour {
	 
	public string[] onlineHighscore;
	public string[] onlineHighscore2;
	public List<GameObject> m_listtopkill;
	public GameObject m_playertopdata;
	public Transform m_contenTopKill;
	public UIGrid m_grid;


	#region HEAD
	/// <summary>
	/// Set by the latest Awake, so with several instances Instance returns the last one awoken.
	/// </summary>
	private static UpAndLoadData m_instance;
	public GameObject m_loading;
	public GameObject m_listButtonLeft;
	public CharacterProperty myProperty;
	
	[Header ("cac lable")]
	public UILabel m_point;
	[Header ("cac lable")]
	public UILabel m_txtname;
	[Header ("cac lable")]
	public UILabel m_txtlv;
	public UILabel m_txtRank;
	public UILabel m_txtLoadinginfor;
	public UILabel m_winrate;
	public UILabel m_defendwinrate;
	public bool m_isloaddataOk;
	
	public static UpAndLoadData Instance {
		get {
			return m_instance;
		}
	}
	#endregion

	void Awake()
	{
		m_instance = this;
		myProperty = GameObject.Find ("_InitCharacter").GetComponent<CharacterProperty> ();
	}

	/// <summary>
	/// Runs on every enable, so reopening repeats all three requests; m_loading is shown again only
	/// while no upload has succeeded.
	/// </summary>
	void OnEnable()
	{
		m_txtname.text = PlayerPrefs.GetString ("NamePlayer");
		m_txtlv.text = "Lv." + myProperty.C_property.Level.ToString ();
		if (!m_isloaddataOk) {
			m_loading.SetActive (true);
		}
		User_GetWinLose ();
		User_GetPointOnserver ();
		StartCoroutine (GetRank ());
	}

	//Database Connection Data
	public string serverKeycode = "YOUR_SERVER_KEYCODE";
	
	[Header ("DATABASE SQL LINKS")]
	public string GetDataUserPHP = "http://localhost/tutorial/index.php";              //Used to get all user by their scores
	public string UploadScorePHP = "http://localhost/tutorial/index.php";              //Used to upload scores
	public string GetPointUserPHP = "http://localhost/tutorial/index.php";              //Used to get points
	public string GetWinrateUserPHP = "http://localhost/tutorial/index.php";              //Used to get win rates
	
	/// <summary>
	/// Each read builds a fresh form holding only the key code, so requests never share fields.
	/// </summary>
	public WWWForm mysqlConnect {
		get{
			WWWForm form = new WWWForm ();
			form.AddField ("serverKeycode", serverKeycode);
			return form;
		}
	}
	/// <summary>
	/// Logs every '|'-separated part and returns the first; UploadScore ignores the returned value.
	/// </summary>
	string DebugResult (string result)                                      //Used to debug result
	{
		string[] tempResult = result.Split ('|');					    //Connect result to list of string that list at '|'
		for (int i = 0; i < tempResult.Length; i++)                       //loop to te length of temp
		Debug.LogWarning (tempResult [i]);				   //Debug result in thee array
		return tempResult [0];																//return temp member 0 basically {success/error}
	}
	
	public string RankURL = string.Empty;
	public void User_TopPlayers()
	{
		StartCoroutine (GetTopPlayers ());
	}
	
	/// <summary>
	/// The query is appended to RankURL as is, so any '?' must already end RankURL; the raw reply
	/// becomes the rank label.
	/// </summary>
	IEnumerator GetRank()
	{
		string idvaule = "identity=" + PlayerPrefs.GetString ("UniqueID");
		WWW hs_get = new WWW (RankURL +idvaule );
		yield return hs_get;
		m_txtRank.text = hs_get.text;
	}
	
	public void User_Uploadscore()
	{
		StartCoroutine (UploadScore ());
	}
	
	/// <summary>
	/// Only the exact reply "Success" counts. Any other reply shows "Upload failed!" and ends,
	/// leaving m_loading as it is.
	/// </summary>
	IEnumerator UploadScore()
	{
		m_txtLoadinginfor.text = "Getting data from server...";
		
		WWWForm setForm = mysqlConnect;//regular                     //start our WWW form
		setForm.AddField ("methodName", "UploadScore");                                             //link to php function
		setForm.AddField ("set_IdI22con" ,  PlayerPrefs.GetString ("UniqueID"));
		Debug.Log("ID " + PlayerPrefs.GetString ("UniqueID"));
		setForm.AddField ("set_Atk" , (int)myProperty.C_property.GetSecondPropertyValue (SecondPropertyEnum.GJL));
		setForm.AddField ("set_Level" , myProperty.C_property.Level);
		setForm.AddField ("set_Health" , myProperty.C_property.MaxHp);
		setForm.AddField ("set_username" , PlayerPrefs.GetString ("NamePlayer"));
		setForm.AddField ("set_Crit" , myProperty.C_property.GetSecondPropertyValue (SecondPropertyEnum.BJ).ToString());
		setForm.AddField ("set_Hit" , myProperty.C_property.GetSecondPropertyValue (SecondPropertyEnum.MZ).ToString());
		setForm.AddField ("set_Evasion" , myProperty.C_property.GetSecondPropertyValue (SecondPropertyEnum.HB).ToString());
		setForm.AddField ("set_AtkSpeed" , myProperty.C_property.GetSecondPropertyValue (SecondPropertyEnum.PTGJSD).ToString());
		setForm.AddField ("set_Def" , myProperty.C_property.GetSecondPropertyValue (SecondPropertyEnum.FYL).ToString());
		setForm.AddField ("set_IdIcon" ,  PlayerPrefs.GetInt ("IDICon") );
		setForm.AddField ("set_Points" , PlayerPrefs.GetInt ("PointsArena") );
		setForm.AddField ("set_LvWeapon" , myProperty.GetEquip(EquipTypeEnum.Weapon).EquipLevel);

		myProperty.CheckWings ();
		setForm.AddField ("set_IDwings" , PlayerPrefs.GetInt ("IDWings") );


		// The flag is 1 for an orange-quality weapon, 0 otherwise.
		int orageW;
		if(myProperty.GetEquip(EquipTypeEnum.Weapon).EquipQuality == EquipQualityEnum.Orange )
			orageW = 1; else orageW = 0;
		
		setForm.AddField ("set_Weaponorange" ,orageW);
		
		WWW database = new WWW (UploadScorePHP, setForm);                //Upload 
		
		
		yield return database;               
		
		Debug.Log("OOOO");
		
		Debug.Log (database.text);
		
		DebugResult ("Scoire " + database.text);                               
		
		if (database.text == "Success") {                             
			Debug.Log (" OK");
		} else {
			m_txtLoadinginfor.text = "Upload failed!";
			yield break;
		}
		
		m_txtLoadinginfor.text = "Done!...";
		yield return new WaitForSeconds (0.5f);
		m_isloaddataOk = true;
		m_listButtonLeft.SetActive (true);
		m_loading.SetActive (false);
	}
	
	/// <summary>
	/// Asks for players from 100 below to 150 above PointsArena, e.g. 1000 gives 900 to 1150. On a
	/// network error the list is emptied, so no rows are built.
	/// </summary>
	IEnumerator GetTopPlayers()
	{
		WWWForm setForm = mysqlConnect;                     //start our WWW form
		setForm.AddField ("methodName", "UploadScore");
		setForm.AddField ("set_PMin" , ( PlayerPrefs.GetInt ("PointsArena")-100).ToString());
		setForm.AddField ("set_PMax" , ( PlayerPrefs.GetInt ("PointsArena")+150).ToString());
		WWW hs_get = new WWW (GetDataUserPHP, setForm);                      //when we get the high score use thee php function getscore
		yield return hs_get;                                          //return the coroutien janky as it is
		
		if (hs_get.error != null) {                                  //if we get an error turn it into a debug messege to tell as
			Debug.Log ("There was an error getting the high score: " + hs_get.error);
			onlineHighscore = new string[0];
		} else {
			Debug.Log( hs_get.text); 
			string sString = hs_get.text;
			
			Debug.Log (sString);
			// Example: "x}\nA;1" sets sttmove to 3 and keeps "A;1". Math.Min keeps Substring in
			// range when '}' is the last character.
			for(int i = 0 ; i < sString.Length ; i ++)
			{
				if(sString[i] .ToString () == "}")
				{
					sttmove = i+2;
				}
			}
			string s1 = sString.Substring (System.Math.Min (sttmove, sString.Length));
			onlineHighscore = s1.Split (';');
			Debug.Log(onlineHighscore);
		}
		GetTopKillPlayer ();
	}	
	/// <summary>
	/// Destroys old rows, then reads four entries per row (name, attack, health, level), advancing
	/// i inside the body. The Length - 1 bound skips the empty part after a trailing ';'. Example:
	/// "Ann;30;200;5;" splits into five parts and yields one row, ranked 1.
	/// </summary>
	public void GetTopKillPlayer()
	{
		foreach(GameObject g in m_listtopkill)
		{
			Destroy (g);
		}
		m_listtopkill.Clear ();
		int rank = 1;
		for(int i =0 ;i< onlineHighscore.Length -1; i ++)
		{
			GameObject g = NGUITools.AddChild(m_grid.gameObject,m_playertopdata);
			m_grid.Reposition ();
			PlayerInfor playerInfor = g.GetComponent<PlayerInfor>();
			m_listtopkill.Add(g);
			
			{
				string name = string.Empty;
				name =  name + onlineHighscore[i] + " ";
				i ++;
				string name2 = name;
				
				string atk = onlineHighscore[i];i++;
				string hp = onlineHighscore[i];i++;
				
				string lv = onlineHighscore[i];
				
				playerInfor.UpdateInfor(rank.ToString() , name2 , atk , hp , lv);
			}
			rank ++;
		}


		m_loading.SetActive (false);
	}
	
	
	/// <summary>
	/// Split offset shared by GetTopPlayers and GetPointOnserver; it keeps its last value between
	/// replies.
	/// </summary>
	int sttmove;
	public void User_GetPointOnserver()
	{
		StartCoroutine (GetPointOnserver ());
	}
	//POINTS
	IEnumerator GetPointOnserver()
	{
		m_txtLoadinginfor.text = "Getting data from server...";
		
		WWWForm setForm = mysqlConnect;                     //start our WWW form
		setForm.AddField ("methodName", "UploadScore");
		
		setForm.AddField ("set_iduser" , (PlayerPrefs.GetString ("UniqueID")));
		
		
		WWW hs_get = new WWW (GetPointUserPHP, setForm);                      //when we get the high score use thee php function getscore
		yield return hs_get;                                          //return the coroutien janky as it is
		if (hs_get.error != null) {                                  //if we get an error turn it into a debug messege to tell as
			Debug.Log ("There was an error getting the high score: " + hs_get.error);
		} else {
			string sString = hs_get.text;
			
			
			for(int i = 0 ; i < sString.Length ; i ++)
			{
				if(sString[i] .ToString () == "}")
				{
					sttmove = i+2;
				}
			}
			string s1 = sString.Substring (System.Math.Min (sttmove, sString.Length));
			onlineHighscore = s1.Split (';');
			
			// Takes every other entry as points; int.Parse accepts the added trailing space, and
			// the last value read wins. It is stored in PointsArena before the upload starts, so
			// UploadScore sends the new points.
			for(int i =0 ;i< onlineHighscore.Length -1; i ++)
			{
				string name = string.Empty;
				name =  name + onlineHighscore[i] + " ";
				i ++;
				string name2 = name;
				
				int points = int.Parse(name2);
				PlayerPrefs.SetInt ("PointsArena", points);
				Debug.Log (name);
				m_point.text = name2;
			}

			User_Uploadscore();
		}
	}
	
	
	public void User_GetWinLose()
	{
		StartCoroutine (GetWinLose ());
	}
	IEnumerator GetWinLose()
	{
		m_txtLoadinginfor.text = "Getting data from server...";
		
		WWWForm setForm = mysqlConnect;                     //start our WWW form
		setForm.AddField ("methodName", "UploadScore");
		
		setForm.AddField ("set_iduser" , (PlayerPrefs.GetString ("UniqueID")));
		
		
		WWW hs_get = new WWW (GetWinrateUserPHP, setForm);                      //when we get the high score use thee php function getscore
		yield return hs_get;                                          //return the coroutien janky as it is
		if (hs_get.error != null) {                                  //if we get an error turn it into a debug messege to tell as
			Debug.Log ("There was an error getting the high score: " + hs_get.error);
		} else {
			string sString = hs_get.text;

			Debug.Log ("HELPPPPPPPPPPPPPPPPP " + sString);
			for(int i = 0 ; i < sString.Length ; i ++)
			{
				if(sString[i] .ToString () == "}")
				{
					move2 = i+2;
				}
			}
			string s1 = sString.Substring (System.Math.Min (move2, sString.Length));
			onlineHighscore2 = s1.Split (';');
			
			// Reads four entries per group. The victory rate uses entry 3 over entry 1, the
			// defence rate entry 4 over entry 2. Example: "8;5;6;2;" gives 75.00% (6/8) and 40.00%
			// (2/5).
			for(int i =0 ;i< onlineHighscore2.Length -1; i ++)
			{
				string wint = string.Empty;
				string Total = string.Empty;
				string defwint = string.Empty;
				string defTotal = string.Empty;
				wint =  wint + onlineHighscore2[i] + " ";
				i ++;

				Total = onlineHighscore2[i];
				i ++;

				defwint = onlineHighscore2[i];
				i ++;
				
				defTotal = onlineHighscore2[i];
				Debug.Log ("wint  " + wint + "Total " + Total);
				COnverTextRate("Victory Rate " , m_winrate ,int.Parse(defwint) , int.Parse(wint));
				COnverTextRate("Defense Rate " , m_defendwinrate ,int.Parse(defTotal) , int.Parse(Total));
			}
			
		}
	}
	/// <summary>
	/// A total of 0 or less shows 0.00 instead of dividing; the rate uses two decimals.
	/// </summary>
	public void COnverTextRate(string s ,UILabel m_txt , float win , float total)//win rate label , win , total
	{
		Debug.Log ("wint  " + win + "Total " + total);
		if (total > 0)
		{	
			rate = win / total* 100;
		}
		else
		{
			rate = 0f;
		}
		Debug.Log (" Rate " + rate);
		string aa = rate.ToString ("f2");

		
		m_txt.text = s+ aa  + "%      (" +win.ToString() + "/" + total.ToString() + ")";
	}
	/// <summary>
	/// Last computed rate, written only by COnverTextRate.
	/// </summary>
	float rate;
	/// <summary>
	/// Split offset for win/loss replies, separate from sttmove.
	/// </summary>
	int move2;
}
