/*
 * Loads the level XML asset once in Start and answers queries about it. InitLevelProperty finds
 * the chapter and stage elements by names built from its two indices. It fills the fields
 * EnemyCreateControl reads in its own Start: monster list, boss, background index, stage count,
 * ambient clip and anchor width. The other methods count stages, read unlock levels, map monster
 * names to prefab paths, and parse scale and count strings.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

public class ScreenDataControl : MonoBehaviour {
	
	[HideInInspector]
	public ScreenRankEnum Rank;

	[HideInInspector]
	public int BackTextureIndex;
	[HideInInspector]
	public int CameraPosiSize;
	[HideInInspector]
	public int AnchorsRight;

	[HideInInspector]
	public int atBigLevelIndex;
	[HideInInspector]
	public int atLittleLevelIndex;

	/// <summary>
	/// Cleared and refilled on each InitLevelProperty call.
	/// </summary>
	public List<MonsterProperty> AtLevelMonsters = new List<MonsterProperty> ();


	/// <summary>
	/// Holds a null Model until a Boss element is read.
	/// </summary>
	public MonsterProperty AtLevelBossMonster = new MonsterProperty ();


	private const int maxPassBigLevelSize = 7;
	private const int maxPassLittleLevel = 9;

		
	string filepath;


	
	/// <summary>
	/// Shared by all lookups; if the asset was missing it stays empty, SelectSingleNode returns
	/// null and the lookups throw a NullReferenceException.
	/// </summary>
	XmlDocument xmlDoc = new XmlDocument ();

	[HideInInspector]
	public AudioClip ScreenBackSound;


	public int MaxPassBigLevelSize {
		get {
			return maxPassBigLevelSize;
		}
	}

	public int MaxPassLittleLevel {
		get {
			return maxPassLittleLevel;
		}
	}
	
	// Use this for initialization
	void Start () {

		TextAsset NameTA = Resources.Load ("关卡设计",typeof(TextAsset)) as TextAsset;
		if (NameTA != null) {
			xmlDoc.Load (new System.IO.MemoryStream (NameTA.bytes));
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitLevelProperty(int OneLevel,int TwoLevel,ScreenRankEnum myRank)
	{
		AtLevelMonsters.Clear ();
		atBigLevelIndex = OneLevel;
		atLittleLevelIndex = TwoLevel;
		
		// Only AtLevelMonsters is cleared, so fields the matched stage lacks keep earlier values.
		// With indices 2 and 3 the stage element's name ends in 2-3, and every child node must be
		// an element for the foreach casts to succeed.
		XmlNodeList nodeList = xmlDoc.SelectSingleNode("关卡设计").ChildNodes;
		Rank = myRank;
		foreach (XmlElement list in nodeList)
		{
			if(list.Name == "第" + OneLevel.ToString() + "关")
			{
				foreach(XmlElement xe in list)
				{
					if(xe.Name == "关卡" + OneLevel.ToString() + "-" + TwoLevel.ToString())
					{
						foreach(XmlElement BB in xe)
						{
							if(BB.Name == "关卡怪物列表")
							{
								foreach(XmlElement tt in BB)
								{
									MonsterProperty monster = new MonsterProperty();
									// The type comes from the element name; attributes give the
									// scale as x,y,z, level, multipliers and comma-separated
									// per-stage counts.
									monster.Model = InMonsterNameReturnGameObject(tt.Name);
									monster.ModelScale = InScaleStringReturnVector3(tt.GetAttribute("Scale"));
									monster.Level = int.Parse (tt.GetAttribute("Level"));
									monster.Name = tt.Name;
									monster.HPMultiply = float.Parse (tt.GetAttribute("HPMultiply"), CultureInfo.InvariantCulture);
									monster.ATKMultiply = float.Parse(tt.GetAttribute("ATKMultiply"), CultureInfo.InvariantCulture);
									monster.DEFMultiply = float.Parse(tt.GetAttribute("DEFMultiply"), CultureInfo.InvariantCulture);
									monster.CreateSize = CreateStrReturnIntArray(tt.GetAttribute("CreateSize"));

									AtLevelMonsters.Add(monster);
								}
							}

							if(BB.Name == "Boss")
							{
								MonsterProperty boss = new MonsterProperty();
								// The boss name is the element's text, not its name.
								boss.Model = InMonsterNameReturnGameObject(BB.InnerText);
								boss.ModelScale = InScaleStringReturnVector3(BB.GetAttribute("Scale"));
								boss.Level = int.Parse(BB.GetAttribute("Level"));
								boss.Name = BB.InnerText;
								boss.HPMultiply = float.Parse (BB.GetAttribute("HPMultiply"), CultureInfo.InvariantCulture);
								boss.ATKMultiply = float.Parse(BB.GetAttribute("ATKMultiply"), CultureInfo.InvariantCulture);
								boss.DEFMultiply = float.Parse(BB.GetAttribute("DEFMultiply"), CultureInfo.InvariantCulture);
								boss.CreateSize = CreateStrReturnIntArray(BB.GetAttribute("CreateSize"));

								AtLevelBossMonster = boss;
								Debug.Log("Boss Monster" +boss.Model.name);
							}

							if(BB.Name == "图片索引")
							{
								BackTextureIndex = int.Parse(BB.InnerText) - 1;
							}

							if(BB.Name == "小关卡数量"){

								// Plus one because limit points include the start: N stages need N
								// + 1 points.
								CameraPosiSize = int.Parse(BB.InnerText) + 1;
							}

							if(BB.Name == "场景声音")
							{
								ScreenBackSound = Resources.Load("Sound/界面背景/" + BB.InnerText) as AudioClip;
							}
						}
					}
				}
			}
		}

		// Only 2 to 5 stages have widths; any other count keeps the earlier AnchorsRight, which
		// starts at 0.
		switch (CameraPosiSize - 1) {
		case 2:
			AnchorsRight = 1080;
			break;
		case 3:
			AnchorsRight = 2160;
			break;
		case 4:
			AnchorsRight = 3060;
			break;
		case 5:
			AnchorsRight = 4220;
			break;
		}

	}

	/// <summary>
	/// Counts every child element of the chapter regardless of name; 0 when the chapter is absent.
	/// </summary>
	public int RetuenLittleSize(int BigLevelIndex)
	{
		XmlNodeList nodeList = xmlDoc.SelectSingleNode("关卡设计").ChildNodes;
		int AtLeveValue = 0;

		foreach (XmlElement list in nodeList)
		{
			if(list.Name == "第" + BigLevelIndex.ToString() + "关")
			{
				foreach(XmlElement xe in list)
				{
					AtLeveValue ++;
				}
			}
		}

		return AtLeveValue;
	}

	/// <summary>
	/// Parses the first unlock element's text in the named stage; 0 when chapter, stage or element
	/// is absent.
	/// </summary>
	public int RetuenLevelUnlockLevel(int BigLevelIndex,int LittleLevelIndex)
	{
		XmlNodeList nodeList = xmlDoc.SelectSingleNode("关卡设计").ChildNodes;
		int AtLeveValue = 0;
		
		foreach (XmlElement list in nodeList)
		{
			if(list.Name == "第" + BigLevelIndex.ToString() + "关")
			{
				foreach(XmlElement xe in list)
				{
					if(xe.Name == "关卡" + BigLevelIndex.ToString() + "-" + LittleLevelIndex.ToString())
					{
						foreach(XmlElement BB in xe)
						{
							if(BB.Name == "解锁等级")
							{
								return int.Parse(BB.InnerText);
							}
						}
					}
				}
			}
		}
		
		return AtLeveValue;
	}




	/// <summary>
	/// An unmatched name leaves only the Enemy/ prefix as the load path.
	/// </summary>
	public GameObject InMonsterNameReturnGameObject(string name)
	{
		GameObject ga = null;

		string str = "Enemy/";

		switch (name)
		{
			case "小飞龙" :
				str += "MicroMonsters/MicroMonsters0";
				break;
			case "小幽灵" : 
				str += "MicroMonsters/MicroMonsters1";
				break;
			case "木乃伊胎" : 
				str += "MicroMonsters/MicroMonsters2";
				break;
			case "哥布林仔" :
				str += "MicroMonsters/MicroMonsters3";
				break;
			case "小骷髅" : 
				str += "MicroMonsters/MicroMonsters4";
				break;
			case "冰源熊仔" :
				str += "MicroMonsters/MicroMonsters5";
				break;
			case "变异木乃伊" : 
				str += "MicroMonsters/MicroMonsters6";
				break;
			case "骷髅兵" : 
				str += "Skeleton/Skeleton0";
				break;
			case "骷髅弓箭兵" : 
				str += "Skeleton/Skeleton1";
				break;
			case "幽灵将军" : 
				str += "Skeleton/Skeleton2";
				break;
			case "亡灵骷髅" : 
				str += "Skeleton/Skeleton3";
				break;
			case "骷髅盾牌兵" : 
				str += "Skeleton/Skeleton4";
				break;
			case "低级暗黑精灵" : 
				str += "MonsterBaseTeam/MonsterBaseTeam0";
				break;
			case "中级暗黑精灵" : 
				str += "MonsterBaseTeam/MonsterBaseTeam1";
				break;
			case "高级暗黑精灵" : 
				str += "MonsterBaseTeam/MonsterBaseTeam2";
				break;
			case "低级野蛮兽" : 
				str += "MonsterBaseTeam/MonsterBaseTeam3";
				break;
			case "中级野蛮兽" : 
				str += "MonsterBaseTeam/MonsterBaseTeam4";
				break;
			case "高级野蛮兽" : 
				str += "MonsterBaseTeam/MonsterBaseTeam5";
				break;
			case "低级钢铁巨魔" : 
				str += "MonsterBaseTeam/MonsterBaseTeam6";
				break;
			case "中级钢铁巨魔" : 
				str += "MonsterBaseTeam/MonsterBaseTeam7";
				break;
			case "高级钢铁巨魔" : 
				str += "MonsterBaseTeam/MonsterBaseTeam8";
				break;
			case "低级矮人剑客" : str += "MonsterBaseTeam/MonsterBaseTeam9";
				break;
			case "中级矮人剑客" : str += "MonsterBaseTeam/MonsterBaseTeam10";
				break;
			case "高级矮人剑客" : str += "MonsterBaseTeam/MonsterBaseTeam11";
				break;
		}

		ga = Resources.Load (str, typeof(GameObject)) as GameObject;
		return ga;
	}
	
	/// <summary>
	/// Splits at the first two commas and parses with the invariant culture: "1.2,1.2,1" gives
	/// (1.2, 1.2, 1). Text after a third comma is ignored, and a missing part is empty, which
	/// float.Parse rejects.
	/// </summary>
	public Vector3 InScaleStringReturnVector3(string Vstr)
	{
		Vector3 vec = new Vector3 ();

		string str1 = string.Empty;
		string str2 = string.Empty;
		string str3 = string.Empty;
		int index = 0;

		while(index < Vstr.Length)
		{
			if(Vstr[index] == ',')
			{
				index ++;
				break;
			}
			str1 += Vstr[index++];
		}
		while(index < Vstr.Length)
		{
			if(Vstr[index] == ',')
			{
				index ++;
				break;
			}
			str2 += Vstr[index++];
		}
		while(index < Vstr.Length)
		{
			if(Vstr[index] == ',')
			{
				index ++;
				break;
			}
			str3 += Vstr[index++];
		}
		vec = new Vector3(float.Parse(str1, CultureInfo.InvariantCulture),float.Parse(str2, CultureInfo.InvariantCulture),float.Parse(str3, CultureInfo.InvariantCulture));

		return vec;
	}
	
	/// <summary>
	/// Sizes the array from the comma count, collects characters and parses at each comma; the last
	/// character is appended first since no comma follows. "3,2,4" gives {3, 2, 4}; an empty string
	/// gives {0}.
	/// </summary>
	public int[] CreateStrReturnIntArray(string createStr)
	{
		int countSize = 0;
		for (int i = 0; i < createStr.Length; i++) {
			if(createStr[i] == ',')
			{
				countSize ++;
			}
		}

		int[] createInt = new int[countSize + 1];

		string value = string.Empty;
		countSize = 0;
		for (int i = 0; i < createStr.Length; i++) {
			if(createStr[i] == ',' || (i == createStr.Length - 1))
			{
				if(i == createStr.Length - 1)
				{
					value += createStr[i];
				}
				createInt[countSize] = int.Parse(value);
				countSize ++;
				value = string.Empty;
			}
			else
			{
				value += createStr[i];
			}
		}

		return createInt;
	}
}
