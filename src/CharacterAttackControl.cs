/*
 * Runs a player character's skill hits. Start loads an XML resource that holds, for each role and
 * skill, a hit box size, a damage animation name, an MP rate and comma-separated lists of hit
 * timings, damage percentages and wait times. SkillInAttackParameterSet must be called first: it
 * fills those per-skill fields, resets hurtIndex and deducts MP. Update then counts down to each
 * hit, collects the enemies inside the box around the stored position, and gives each a result
 * from numerationTwicReduceHP. After the last hit, hurtTime is emptied so Update goes idle again.
 * In the scene named "Arena", each hit also strikes one extra AI opponent that is found by name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using System.Xml;
using System.Globalization;

public class CharacterAttackControl : MonoBehaviour
{

	/// <summary>
	/// Candidates for hit detection; BoxAttackJudge only ever picks targets from this list.
	/// </summary>
	public List<GameObject> EnemyList = new List<GameObject> ();
	/// <summary>
	/// In Start, DamageEffect is replaced by an inactive clone, so later calls act on that clone
	/// and not on the assigned prefab.
	/// </summary>
	public GameObject DamageEffect,BaoJiEffect,LevelEffect;
	/// <summary>
	/// The Arena opponent; if unassigned, it is looked up by name on the first Arena hit.
	/// </summary>
	public GameObject OtherAi;
	/// <summary>
	/// Half-width and half-height of the hit box, read from the skill's XML attributes and compared
	/// with the absolute x and y distance to each enemy.
	/// </summary>
	private float Lenght,High;
	private string DamageAnimName;
	/// <summary>
	/// Multiplier applied to the level-based MP figure (Level*3+5) for the current skill.
	/// </summary>
	private float ConsumeMPRate;
	//伤害计算
	public float[] hurtTime = new float[0];
	//击打时间 指从动作开始到动作伤害判定开始时的时间
	//击打停留时间
	private float[] hurtWallTime = new float[0];
	//伤害百分比
	private float[] hurtPercent = new float[0];

	/// <summary>
	/// The targets of the current hit; rebuilt before every hit and cleared when the skill ends.
	/// </summary>
	private List<GameObject> hurtEnemy = new List<GameObject>();

	/// <summary>
	/// Index of the next hit to resolve within hurtTime, hurtPercent and hurtWallTime.
	/// </summary>
	private int hurtIndex;
	private CharacterProperty myCharacterProperty;
	private CharacterControl myControl;
	private AtCharacterTypeEnum myCharacterType;
	//读取角色配置文件
	private XmlDocument xmlDoc = new  XmlDocument(); 

	private Transform CharacterPosi;
	//停顿时间  突然卡顿的时间
	public float atHurtTime;
	private string filepath;
	/// <summary>
	/// Stored once per skill and reused for every hit, so the hit box stays where the skill
	/// started.
	/// </summary>
	private Vector3 atSelfVec;
	private string atSkillName;

	void Start ()
	{
		// These scene objects are found by name; if one is missing when Start runs,
		// GameObject.Find returns null and the GetComponent call throws.
		CharacterPosi = GameObject.Find ("CharacterPrefabModel").GetComponent<Transform> ();
		myCharacterProperty = GameObject.Find ("_InitCharacter").GetComponent <CharacterProperty> ();
		myCharacterType = GameObject.Find ("_InitCharacter").GetComponent <CharacterProperty> ().CharacterType;
		myControl = GetComponent<CharacterControl> ();

		Debug.Log ("Cript"+myCharacterProperty.C_property.GetSecondPropertyValue (SecondPropertyEnum.BJ)+":::"+myCharacterProperty.C_property.GetSecondPropertyValue (SecondPropertyEnum.MZ)+"Hit");

		TextAsset textAsset = Resources.Load ("角色技能攻击", typeof(TextAsset)) as TextAsset;
		if (textAsset != null)
			xmlDoc.Load (new MemoryStream (textAsset.bytes));


		// The clone hangs under the character prefab slightly above its origin and stays hidden
		// until PlayerDamageEffect turns it on.
		DamageEffect = (GameObject)Instantiate (DamageEffect, Vector3.zero, Quaternion.identity);
		DamageEffect.transform.parent = myControl.AtCharacterPrefab.transform;
		DamageEffect.transform.localPosition = new Vector3 (0, 0.3f, 0);
		DamageEffect.SetActive (false);

	}

	void Update ()
	{
		skillInAttack ();
	}
	//初始化攻击参数
	public void SkillInAttackParameterSet (Vector3 selfVec, string skillName)
	{
		//X,Y参数查表
		atSelfVec = selfVec;
		atSkillName = skillName;
		// The role element is chosen by character type. A type outside the switch leaves the name
		// empty, matches nothing, and keeps the previous skill's values.
		XmlNodeList node = xmlDoc.SelectSingleNode ("角色技能攻击").ChildNodes;

		String myRoleName = String.Empty;
		switch (myCharacterType) {
		case AtCharacterTypeEnum.SJS_Man:
			myRoleName = "神剑士男";
			break;
		case AtCharacterTypeEnum.SJS_Woman:
			myRoleName = "神剑士女";
			break;
		case AtCharacterTypeEnum.MJK_Man:
			myRoleName = "萌剑客男";
			break;
		case AtCharacterTypeEnum.MJK_Woman:
			myRoleName = "萌剑客女";
			break;
		}
			
		foreach (XmlElement xe in node) {
			if (xe.Name == myRoleName) {
				foreach (XmlElement xe1 in xe) {
					// The matching skill element holds the box size, animation name and MP rate as
					// attributes, and the three per-hit lists as child elements.
					if (xe1.Name == skillName) {//判断
						Lenght = float.Parse (xe1.GetAttribute ("Lenght"), CultureInfo.InvariantCulture);
						High = float.Parse (xe1.GetAttribute ("High"), CultureInfo.InvariantCulture);
						DamageAnimName = xe1.GetAttribute ("Damage");
						ConsumeMPRate = float.Parse (xe1.GetAttribute ("ConsumeMPRate"), CultureInfo.InvariantCulture);
						//foreach in 获得子节点
						foreach (XmlElement xe2 in xe1) {
							if (xe2.Name == "伤害时间") {
								hurtTime = CreateStrReturnFloatArray (xe2.InnerText);
							}
							if (xe2.Name == "伤害百分比") {
								hurtPercent = CreateStrReturnFloatArray (xe2.InnerText);
							}
							if (xe2.Name == "击打停留时间") {
								hurtWallTime = CreateStrReturnFloatArray (xe2.InnerText);
							}
						}
						// Arms the countdown to the first hit; skillInAttack begins processing
						// once hurtTime is non-empty.
						atHurtTime = hurtTime [0];
						hurtIndex = 0;

					}
				}
			}
		}
		//点击播放技能的声音
		AudioClip mySound = ReturnSkillSound (myCharacterType,atSkillName);
		if (mySound != null)
			Camera.main.GetComponent<AudioSource> ().PlayOneShot (mySound);
		//计算技能攻击的量
		int DamageHPNum=myControl.myC_property.C_property.Level*3+5;
		myControl.ReduceMP((int)(DamageHPNum*ConsumeMPRate));
	}


	public AudioClip  ReturnSkillSound (AtCharacterTypeEnum myType, string skillName)
	{
		// The clip name is the text of the skill's sound child element; an empty result means
		// there is no such element, and no clip is loaded.
		string myType1 = ReturnParamString (myType, skillName,"技能声音");
		string path = string.Empty;
		if (myType1 != String.Empty) {
			path = "Sound/角色/" + myType1;
			AudioClip myclip = Resources.Load (path) as AudioClip;
			return myclip;

		} else {
			return null;
		}
	}

	/// <summary>
	/// Returns the inner text of the first child named param under the role's skill element, or an
	/// empty string when the role, skill or child is not found.
	/// </summary>
	public string ReturnParamString (AtCharacterTypeEnum myType, String mySkill,string param)
	{
		//X,Y参数查表
		XmlNodeList node = xmlDoc.SelectSingleNode ("角色技能攻击").ChildNodes;
		string myRoleName = String.Empty ;
		switch (myType) {
		case AtCharacterTypeEnum.SJS_Man:
			myRoleName = "神剑士男";
			break;
		case AtCharacterTypeEnum.SJS_Woman:
			myRoleName = "神剑士女";
			break;
		case AtCharacterTypeEnum.MJK_Man:
			myRoleName = "萌剑客男";
			break;
		case AtCharacterTypeEnum.MJK_Woman:
			myRoleName = "萌剑客女";
			break;
		}

		foreach (XmlElement xe in node) {
			if (xe.Name == myRoleName) {
				foreach (XmlElement xe1 in xe) {
					if (xe1.Name == mySkill) {
						foreach (XmlElement xe2 in xe1) {
							if (xe2.Name == param) {
								return xe2.InnerText;
							}

						}
					}
				}
			}
		}
		return String.Empty;

	}
	public void PlayerDamageEffect ()
	{
		// Re-shows the pooled clone and sets its DelayedDisable.delayed back to 0.
		DamageEffect.SetActive (true);
		DamageEffect.GetComponent<DelayedDisable> ().delayed = 0;
	}

	public   void PlayerLevelEffect ()
	{
		// Spawned at the character prefab's position and then detached, so the effect stays in
		// place instead of following the character.
		GameObject clone = (GameObject)Instantiate (LevelEffect, Vector3.zero, Quaternion.identity);
		clone.transform.parent = myCharacterProperty.CharacterPrefab.transform;
		clone.transform.localPosition = Vector3.zero;
		clone.transform.parent = null;

	}

	//计算技能在攻击中
	void skillInAttack ()
	{
		// Both branches share the same countdown and per-hit steps; the Arena branch also strikes
		// OtherAi before the enemy list.
		if (Application.loadedLevelName != "Arena") {
			if (hurtTime.Length == 0) {
				return;
			}

			//当攻击时 减少攻击时间（atHurtTime)
			if (atHurtTime > 0) {
				// When the countdown reaches zero, the hit resolves. The next delay is
				// hurtTime[hurtIndex+1], or the current entry on the final hit. For example,
				// "0.2,0.3" hits after 0.2 s and again 0.3 s later.
				atHurtTime -= Time.deltaTime;
			} else {
				//X,Y参数查表
				UpdateHurtEnemy (atSelfVec, atSkillName);
				//传入了自身的位置和技能的名字
				atHurtTime = hurtTime [hurtIndex + 1 < hurtTime.Length ? hurtIndex + 1 : hurtIndex];

				for (int i = 0; i < hurtEnemy.Count; i++) {
					// Turns each enemy toward the character: yaw -90 when the enemy is to the
					// character's right, +90 otherwise.
					hurtEnemy [i].transform.eulerAngles = new Vector3 (0, CharacterPosi.position.x < hurtEnemy [i].transform.position.x ? -90 : 90, 0);
					//判断是否已经被击中，没有被击中就击中
					if (!hurtEnemy [i].GetComponent<EnemyAI> ().Damage) 
						hurtEnemy [i].GetComponent<EnemyAI> ().DamagePlayer (DamageAnimName);
					else
						hurtEnemy [i].GetComponent<EnemyAI> ().myDamageAnimControl.DamageWaitTime = hurtWallTime [hurtIndex];
					// Base damage is attack (GJL) minus a third of the enemy's DEF, scaled by this
					// hit's percent. For example, GJL 100 and DEF 30 give 90, and a percent of 0.5
					// gives 45.
					int TempHP = (int)(myCharacterProperty.C_property.GetSecondPropertyValue (SecondPropertyEnum.GJL) 
						- (hurtEnemy [i].GetComponent<EnemyProperty> ().DEF/3));
					TempHP=(int)(TempHP*hurtPercent[hurtIndex]);

					float BJ= myCharacterProperty.C_property.GetSecondPropertyValue (SecondPropertyEnum.BJ);
					float MZ=myCharacterProperty.C_property.GetSecondPropertyValue (SecondPropertyEnum.MZ);
					// Regular enemies use a fixed dodge value, while the Arena opponent uses its
					// own Evansion.
					float EnemyHB=0.1f;

					ReduceHPStruct reduceHpStruct=new ReduceHPStruct();

					reduceHpStruct= numerationTwicReduceHP (TempHP,BJ,MZ,EnemyHB);

					// HP loss and the hit effect apply only when damage is positive. The floating
					// text is shown either way: a dodge shows only its label, and a plain hit
					// shows only "-amount" because its label is unset.
					if(reduceHpStruct.reduceHP>0)
					{
						hurtEnemy [i].GetComponent<EnemyProperty> ().ReduceHp (reduceHpStruct.reduceHP);
						hurtEnemy [i].GetComponent<EnemyAttackControl> ().PlayerDamageEffect ();
					}
						
					hurtEnemy [i].GetComponent<EnemyProperty> ().hptextC.InstanceText (reduceHpStruct.effectName + (reduceHpStruct.reduceHP == 0
					                                                                                          ? string.Empty : "-" + reduceHpStruct.reduceHP.ToString())
					                                                   ,reduceHpStruct.color);

					//根据敌人的数量 添加爆击效果
					int effectRandomNum= UnityEngine.Random.Range (1, 11);
					// Range(1, 11) yields 1 to 10, so the critical sound and burst play for the
					// first enemy on every critical, and for any other enemy on a roll of 2 or 3
					// (20%).
					if( i ==0||(effectRandomNum > 1 && effectRandomNum<4))
					{
						if (reduceHpStruct.effectName == "Critical") {
							
							Camera.main.GetComponent<AudioSource > ().PlayOneShot (Resources.Load ("Sound/角色/BaoJi") as AudioClip );
							GameObject clone = (GameObject)Instantiate (BaoJiEffect, Vector3.zero, Quaternion.identity);
							clone.transform.parent = hurtEnemy [i].GetComponent<EnemyAI> ().myDamageAnimControl.transform;
							clone.transform.localPosition =new Vector3(0,0.2f*hurtEnemy[i].transform.localScale.y,0);
							clone.transform.parent = null;
						}
					}

				}
				// Past the last hit, the Damage flags are cleared, the targets are dropped and
				// hurtTime is emptied, which ends the skill.
				hurtIndex++;
				//当执行完成之后
				if (hurtIndex >= hurtTime.Length) {
					//在停止技能攻击之前 设置所有将被伤害的怪物isDamaging为假 
					for (int i = 0; i < hurtEnemy.Count; i++) {
						hurtEnemy[i].GetComponent<EnemyAI>().Damage = false;
					}
					hurtEnemy.Clear ();
					hurtTime = new float[0];
					atHurtTime = 0;
				}
			}
		} else {
			if (hurtTime.Length == 0) {
				return;
			}
			//当攻击时 减少攻击时间（atHurtTime) 2015.7.9 
			if (atHurtTime > 0) {
				atHurtTime -= Time.deltaTime;
			} else {
				if(OtherAi==null)
					OtherAi = GameObject.Find ("_InitAI(Clone)");

				//X,Y参数查表
				UpdateHurtEnemy (atSelfVec, atSkillName);
				//传入了自身的位置和技能的名字
				atHurtTime = hurtTime [hurtIndex + 1 < hurtTime.Length ? hurtIndex + 1 : hurtIndex];
				// The opponent is damaged with the same formula, but its critical burst has only
				// the 20% roll, without the first-target rule.
				if (OtherAi != null) {
					int TempHP = (int)(myCharacterProperty.C_property.GetSecondPropertyValue (SecondPropertyEnum.GJL) 
						- (OtherAi.GetComponent<AIProperty> ().DEF/3));
					TempHP=(int)(TempHP*hurtPercent[hurtIndex]);

					float BJ= myCharacterProperty.C_property.GetSecondPropertyValue (SecondPropertyEnum.BJ);
					float MZ=myCharacterProperty.C_property.GetSecondPropertyValue (SecondPropertyEnum.MZ);
					float EnemyHB=OtherAi.GetComponent<AIProperty>().Evansion;

					ReduceHPStruct reduceHpStruct=new ReduceHPStruct();

					reduceHpStruct= numerationTwicReduceHP (TempHP,BJ,MZ,EnemyHB);

					if(reduceHpStruct.reduceHP>0)
					{
						OtherAi.GetComponent<AIProperty> ().ReduceHp (reduceHpStruct.reduceHP);
						OtherAi.GetComponent<AIAttackcontroll> ().PlayerDamageEffect ();

					}

					OtherAi.GetComponent<AIProperty> ().hptextC.InstanceText (reduceHpStruct.effectName+(reduceHpStruct.reduceHP == 0 
					                                                                                          ? string.Empty : "-" +reduceHpStruct.reduceHP.ToString())
					                                                   ,reduceHpStruct.color);
					//根据敌人的数量 添加爆击效果
					int effectRandomNum= UnityEngine.Random.Range (1, 11);
					if  (effectRandomNum > 1 && effectRandomNum<4)
					{
						if (reduceHpStruct.effectName == "Critical") {
							Camera.main.GetComponent<AudioSource > ().PlayOneShot (Resources.Load ("Sound/角色/BaoJi") as AudioClip );
						
							GameObject clone = (GameObject)Instantiate (BaoJiEffect, Vector3.zero, Quaternion.identity);
							clone.transform.parent = OtherAi.GetComponent<AIcontroller> ().myDamageAnimControl.transform;
							clone.transform.localPosition =new Vector3(0,0.2f*OtherAi.transform.localScale.y,0);
							clone.transform.parent = null;
						}
					}

				}
				// Same per-enemy steps as the non-Arena branch, run after the opponent's hit.
				for (int i = 0; i < hurtEnemy.Count; i++) {
					Debug.Log ("Danh2");
					hurtEnemy [i].transform.eulerAngles = new Vector3 (0, CharacterPosi.position.x < hurtEnemy [i].transform.position.x ? -90 : 90, 0);
					//判断是否已经被击中，没有被击中就击中
					if (!hurtEnemy [i].GetComponent<EnemyAI> ().Damage) 
						hurtEnemy [i].GetComponent<EnemyAI> ().DamagePlayer (DamageAnimName);
					else
						hurtEnemy [i].GetComponent<EnemyAI> ().myDamageAnimControl.DamageWaitTime = hurtWallTime [hurtIndex];
				
					int TempHP = (int)(myCharacterProperty.C_property.GetSecondPropertyValue (SecondPropertyEnum.GJL) 
						- (hurtEnemy [i].GetComponent<EnemyProperty> ().DEF/3));
					TempHP=(int)(TempHP*hurtPercent[hurtIndex]);

					float BJ= myCharacterProperty.C_property.GetSecondPropertyValue (SecondPropertyEnum.BJ);
					float MZ=myCharacterProperty.C_property.GetSecondPropertyValue (SecondPropertyEnum.MZ);
					float EnemyHB=0.1f;

					ReduceHPStruct reduceHpStruct=new ReduceHPStruct();

					reduceHpStruct= numerationTwicReduceHP (TempHP,BJ,MZ,EnemyHB);

					if(reduceHpStruct.reduceHP>0)
					{
						hurtEnemy [i].GetComponent<EnemyProperty> ().ReduceHp (reduceHpStruct.reduceHP);
						hurtEnemy [i].GetComponent<EnemyAttackControl> ().PlayerDamageEffect ();
					}
					
					hurtEnemy [i].GetComponent<EnemyProperty> ().hptextC.InstanceText (reduceHpStruct.effectName + (reduceHpStruct.reduceHP == 0 ? 
					                                                                                   string.Empty : "-" + reduceHpStruct.reduceHP.ToString()), reduceHpStruct.color);

					int effectRandomNum= UnityEngine.Random.Range (1, 11);
					//根据敌人的数量 添加爆击效果
					if( i ==0||(effectRandomNum>1 && effectRandomNum<4))
					{
						if (reduceHpStruct.effectName == "Critical") {
							Camera.main.GetComponent<AudioSource > ().PlayOneShot (Resources.Load ("Sound/角色/BaoJi") as AudioClip );
							GameObject clone = (GameObject)Instantiate (BaoJiEffect, Vector3.zero, Quaternion.identity);
							clone.transform.parent = hurtEnemy [i].GetComponent<EnemyAI> ().myDamageAnimControl.transform;
							clone.transform.localPosition =new Vector3(0,0.2f*hurtEnemy[i].transform.localScale.y,0);
							clone.transform.parent = null;
						}
					}
				}
				hurtIndex++;
				//当执行完成之后
				if (hurtIndex >= hurtTime.Length) {
					//在停止技能攻击之前 设置所有将被伤害的怪物isDamaging为假
					for (int i = 0; i < hurtEnemy.Count; i++) {
						hurtEnemy[i].GetComponent<EnemyAI>().Damage = false;
					}
					hurtEnemy.Clear ();
					hurtTime = new float[0];
					atHurtTime = 0;
				}
			}
		}
	}
	//满足攻击怪物条件  技能执行
	public bool IsEnoughMPReleaseSkill (String skillName)
	{
		// Stays 0 when the skill is not found, which makes the cost 0 and the check pass.
		float TempConsumeMPRate = 0;
		XmlNodeList node = xmlDoc.SelectSingleNode ("角色技能攻击").ChildNodes;
		String myRoleName = String.Empty;
		switch (myCharacterType) {
		case AtCharacterTypeEnum.SJS_Man:
			myRoleName = "神剑士男";
			break;
		case AtCharacterTypeEnum.SJS_Woman:
			myRoleName = "神剑士女";
			break;
		case AtCharacterTypeEnum.MJK_Man:
			myRoleName = "萌剑客男";
			break;
		case AtCharacterTypeEnum.MJK_Woman:
			myRoleName = "萌剑客女";
			break;
		}
			
		foreach (XmlElement xe in node) {
			if (xe.Name == myRoleName) {
				foreach (XmlElement xe1 in xe) {
					if (xe1.Name == (skillName)) {
						TempConsumeMPRate = float.Parse (xe1.GetAttribute ("ConsumeMPRate"), CultureInfo.InvariantCulture);
					}
				}
			}
		}

		int DamageHPNum = myControl.myC_property.C_property.Level * 3 + 5;
		// Uses the same cost formula as SkillInAttackParameterSet. For example, at level 10 with a
		// rate of 0.5 the cost is 17, so 16 MP returns false.
		if ((myCharacterProperty.C_property.CurMp - ((int)(DamageHPNum * TempConsumeMPRate))) < 0) {
			return false;
		}
		return true;
	}

	//根据对象数组的ID判定 删除有数组中的对象
	public void RemoveEnemyList (int instanceID)
	{
		for (int i = 0; i < EnemyList.Count; i++) {
			if (EnemyList [i].GetInstanceID () == instanceID) {
				EnemyList.RemoveAt (i);
			}
		}
	}

	//对周围目标的判定
	public GameObject[] BoxAttackJudge (Vector3 selfVec, float lenght, float high)
	{
		List<GameObject> JudgeGObjectList = new List<GameObject> ();

		//遍历敌人的集合，然后进行list 添加操作；
		for (int i = 0; i < EnemyList.Count; i++) {
			// The box is inclusive and ignores z. For example, lenght 2 around x 0 accepts enemies
			// with x from -2 to 2.
			if (Mathf.Abs (EnemyList [i].transform.position.x - selfVec.x) <= lenght) {
				if (Mathf.Abs (EnemyList [i].transform.position.y - selfVec.y) <= high) {
					JudgeGObjectList.Add (EnemyList [i]);
				}
			}
		}
		//把list 转换成 数组
		GameObject[] temeArray = new GameObject[JudgeGObjectList.Count];
		for (int i = 0; i < temeArray.Length; i++) {
			temeArray [i] = JudgeGObjectList [i];
		}
		return temeArray;
	}

	private float[] CreateStrReturnFloatArray (string createStr)
	{
		// Counts commas to size the array, then builds each number character by character. It
		// parses at each comma and at the last character, which is appended first. For example,
		// "0.2,0.5" becomes {0.2, 0.5}.
		int num = 0;
		for (int i = 0; i < createStr.Length; i++) {
			if (createStr [i] == ',') {
				num++;
			}
		}
		float[] temp = new float[num + 1];
		string Contact = string.Empty;
		num = 0;
		for (int i = 0; i < createStr.Length; i++) {
			//1,2  2,3  2,3,4 1,2,3
			if (createStr [i] == ',' || i == (createStr.Length - 1)) {
				if (i == (createStr.Length - 1)) {
					Contact += createStr [i];
				}
				temp [num] = float.Parse (Contact, CultureInfo.InvariantCulture);
				num++;
				Contact = string.Empty;
			} else {
				Contact += createStr [i];
			}
		}

		return temp;
	}

	//刷新敌人集合
	private void UpdateHurtEnemy (Vector3 selfVec,String skillName)
	{
		// Rebuilt from scratch for each hit, so enemies that enter or leave the box between hits
		// are handled.
		hurtEnemy.Clear ();
		GameObject[] v = BoxAttackJudge (selfVec, Lenght, High);
		for (int i = 0; i < v.Length; i++) {
			hurtEnemy.Add (v [i]);
		}
	}

	/// <summary>
	/// The outcome of one hit: the HP removed, a label for the floating text, and the text color.
	/// </summary>
	private struct ReduceHPStruct{
		public int reduceHP ;
		public string effectName ;
		public Color color;

		public ReduceHPStruct (int re, string eff,Color col)
		{
			reduceHP = re;
			effectName = eff;
			color = col;
		}
	}

	/// <summary>
	/// The checks run in order: critical (chance BJ*0.5, double damage), then dodge (chance
	/// EnemyHB*0.7, zero damage), then hit (chance MZ, damage ×1.2 truncated), and otherwise plain
	/// base damage in red. For example, a base of 45 gives 90, 0, 54 or 45.
	/// </summary>
	ReduceHPStruct numerationTwicReduceHP(int baseReduceHP,float BJ,float MZ,float EnemyHB)
	{
		//用于保证最低伤害值

		if (baseReduceHP <= 0) {
			// A non-positive base is replaced by a random int from 0 to 4, since the upper bound
			// of Range is exclusive.
			baseReduceHP= UnityEngine.Random.Range(0,5);
		}
		//定义一个结构体

		ReduceHPStruct re = new ReduceHPStruct (); 

		//计算暴击 默认的暴击率是0.5 传入的值是属性计算的0.5 = 小于基础数值的50%
		float temeValue = UnityEngine.Random.Range (0f,1f);
		if (temeValue <= BJ*0.5f) {
			re.reduceHP = baseReduceHP*2;
			re.effectName="Critical";
			re.color= new Color(1f,1f,0);
			return re;
		} 
		//计算闪避
		temeValue = UnityEngine.Random.Range (0f,1f);
		if (temeValue <= EnemyHB*0.7f) {
			re.reduceHP=0;
			re.color= Color.white;
			re.effectName="Dodge";
			return re;
		} 
		//计算受伤
		temeValue = UnityEngine.Random.Range (0f,1f);
		if (temeValue <= MZ ) {
			re.reduceHP=(int)(baseReduceHP*1.2f);
			re.color= new Color(1f,0.4f,0);
			re.effectName="Hit";
			return re;
		} 
		
		re.reduceHP=baseReduceHP;
		re.color= Color.red;
		return re;
	}

}
