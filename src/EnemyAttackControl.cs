/*
 * Runs one enemy's attacks, damage feedback, death and loot. Each frame, PlayerParticle spawns an
 * attack's particle once as that attack animation passes a set point, and skillInAttack deals the
 * timed hits of the current skill. SkillInAttackParameterSet starts a skill: it reads the hit box,
 * hit delays, damage percentages and wait times from the XML resource loaded in Start, matched by
 * this transform's name and the skill name, and skillInAttack then counts those delays down. Death
 * updates counters and experience, then rolls drops through DeathInJudgeIsDropGoods, which places
 * each item with createDropGoods.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Globalization;

public class EnemyAttackControl : MonoBehaviour
{
	//普通Attack
	[HideInInspector]
	public int AttackSize;
	/// <summary>
	/// AttackNameStr, AttackAnimPlayerTime and AttackParticle are parallel arrays: PlayerParticle
	/// reads all three with the same index, so the last two need at least as many entries as this
	/// one.
	/// </summary>
	public string[] AttackNameStr;
	/// <summary>
	/// One flag per attack name, sized in Start. It is set once that attack's particle has spawned,
	/// and cleared when the state switches to a different attack or reaches Idle.
	/// </summary>
	private bool[] ParticleIsPlayer;
	public float[] AttackAnimPlayerTime;
	public GameObject[] AttackParticle;
	public GameObject DamageEffect;
	public AttackTypeEnum[] AttackType=new AttackTypeEnum[1];
	public float[] MaxAttackDist = new float[1];
	/// <summary>
	/// Indexed by (int)DropGoodsEnum in createDropGoods, so the prefabs must follow the enum's
	/// order.
	/// </summary>
	public GameObject[] DropGoodsUIGa;

	private CharacterAttackControl myCharacterAttackControl;
	private DamageAnimControl myDamageAnimControl;
	private EnemyProperty myEnemyProperty;

	public Animator myEnemyAnim;
	private Transform AtCharacterPosi;
	private PassLevelControlUI myLevelControl;
	[HideInInspector]
	public CharacterControl myControl;
	private string AtParticName;
	//技能范围，和寻找压缩好片区
	public float Lenght;
	public float High;
	/// <summary>
	/// Delays before each hit of the current skill. An empty array means no skill is running, and
	/// skillInAttack returns early.
	/// </summary>
	private float[] hurtTime = new float[0];
	/// <summary>
	/// Per-hit wait time, given to the player's DamageWaitTime when a hit lands while the player is
	/// already in the damage state. Indexed like hurtTime.
	/// </summary>
	private float[] hurtWallTime=new float[0];
	/// <summary>
	/// Per-hit damage multiplier, indexed like hurtTime. It needs at least as many entries as
	/// hurtTime.
	/// </summary>
	private float[] hurtPercent = new float[0];
	public string DamageAnimName;
	private float attackPosiOffsetX;
	//技能攻击
	private int hurtIndex;
	private float atHurtTime;
	/// <summary>
	/// Centre of the skill's hit box: the position passed in, shifted by the facing-dependent X
	/// offset.
	/// </summary>
	private Vector3 atSelfVec;
	private string atSkillName;	
	private XmlDocument xmlDoc=new XmlDocument();
	string filepath;

	public AudioClip DamageSound;
	public AudioClip DeathSound;


	//初始化
	void  Awake ()
	{
		// Awake runs before any Start, so AttackSize is set before other components read it.
		AttackSize = AttackType.Length;
	}

	// Use this for initialization
	void Start ()
	{
		// AtCharacterPosi is the player prefab's transform. Its position is tested against the hit
		// box on every hit.
		AtCharacterPosi = GameObject.Find ("CharacterControl").GetComponent<CharacterControl> ().AtCharacterPrefab.transform;
		myCharacterAttackControl = GameObject.Find ("CharacterControl").GetComponent<CharacterAttackControl> ();
		if (GameObject.Find ("CharacterControl") != null) {
			myControl = GameObject.Find ("CharacterControl").GetComponent<CharacterControl> ();
		}
		myLevelControl = GameObject.Find ("LevelControl").GetComponent<PassLevelControlUI> ();
		myEnemyProperty = this.GetComponent<EnemyProperty> ();
		ParticleIsPlayer = new bool[AttackNameStr.Length];
		// With no Animator on this object, the Animator is taken from a grandchild, and the last
		// one found wins. DamageAnimControl is taken only from a direct child, and only in this
		// branch.
		if (this.GetComponent<Animator>() == null) {
			foreach(Transform tr in this.transform)
			{
				if (tr.GetComponent<DamageAnimControl>() != null) myDamageAnimControl = tr.GetComponent<DamageAnimControl>();
				foreach(Transform trr in tr)
				{
					if (trr.GetComponent<Animator>() != null) {
						myEnemyAnim = trr.GetComponent<Animator>();	
					}
				}
			}
		} else {
			myEnemyAnim = this.GetComponent<Animator>();
		}


		TextAsset tt = Resources.Load("怪物技能攻击",typeof(TextAsset)) as TextAsset;
		if (tt!=null) {
			xmlDoc.Load(new MemoryStream(tt.bytes));
		}
	
		// Replaces the prefab reference with an instance that is parented here, placed 0.2 ×
		// scale.y above the origin and hidden until PlayerDamageEffect.
		DamageEffect = Instantiate (DamageEffect, Vector3.zero, Quaternion.identity) as GameObject;
		DamageEffect.transform.parent = this.transform;
		DamageEffect.transform.localPosition = new Vector3 (0, 0.2f * this.transform.localScale.y, 0);
		DamageEffect.SetActive (false);
		// Must follow the XML load above, because the sound names come from that document.
		SetMoveAndDamageAndDeathSound ();
	}

	

	// Update is called once per frame
	void  Update ()
	{
		PlayerParticle ();
		skillInAttack ();
	}

	//攻击粒子播放;
	public void PlayerParticle ()
	{
		// Checks each attack name against the current base-layer state. More than one match in a
		// frame would leave AtParticName as the last match.
		for (int i = 0; i < AttackNameStr.Length; i++) 
		{
			if (myEnemyAnim.GetCurrentAnimatorStateInfo (0).IsName(AttackNameStr[i]))
			{

				// When the state switches to a different attack, all flags clear so the new attack
				// can spawn its particle.
				if (AttackNameStr [i] != AtParticName) {
					for (int j = 0; j < ParticleIsPlayer.Length; j++) {
						ParticleIsPlayer [j] = false;

					}

				}
				// With AttackAnimPlayerTime[i] = 0.4, the particle spawns on the first frame
				// normalizedTime reaches 0.4. The flag then blocks repeats, even on later loops
				// where normalizedTime stays above 0.4.
				if (myEnemyAnim.GetCurrentAnimatorStateInfo (0).normalizedTime >= AttackAnimPlayerTime[i] && !ParticleIsPlayer [i]) {
					GameObject gg = Instantiate (AttackParticle [i], Vector3.zero, Quaternion.identity) as GameObject;
					gg.GetComponent<EnemyParticleInit> ().InitParticlePosi (this.transform);
					ParticleIsPlayer [i] = true;
					// Particles that move get the launch height and this enemy's properties.
					if (gg.GetComponent<EnemyMoveAttack> () != null) {
						gg.GetComponent<EnemyMoveAttack> ().AttackOriginY = this.transform.position.y;	
						gg.GetComponent<EnemyMoveAttack>().myEnemyProperty = this.GetComponent<EnemyProperty>();
					}
					
				}
				AtParticName = AttackNameStr[i];
			}
		}
		// Repeating the same attack would not trip the name-change reset, so returning to Idle is
		// what re-arms every particle.
		if (myEnemyAnim.GetCurrentAnimatorStateInfo (0).IsName ("Idle")) {
			for (int i = 0; i < ParticleIsPlayer.Length; i++) {
				ParticleIsPlayer [i] = false;
			}
		}
	}
	/// <summary>
	/// Lowers the enemy count, handles a boss kill, grants experience, schedules destruction, rolls
	/// drops, plays the death sound and bumps a saved kill counter.
	/// </summary>
	public void Death ()
	{
		Debug.Log ("Moster die");
		EnemyCreateControl.EnemtSumNumBer--;
        // A boss death kills every living enemy still tagged EnemyTag and passes the level. Each of
        // those deaths also lowers the enemy count and grants experience.
        if (this.gameObject.tag == "BossTag")
        {
            GameObject[] ss = GameObject.FindGameObjectsWithTag("EnemyTag");
            foreach (GameObject a in ss)
            {
                // Skipping enemies whose EnemyAI.Death is already set keeps each enemy's Death
                // from running twice.
                if (!a.GetComponent<EnemyAI>().Death) a.GetComponent<EnemyAttackControl>().Death();
            }
            myLevelControl.PassLevel();
        }
		// Comparing the level before and after AddExp is how a level-up from this kill is
		// detected.
		int AtPlayerLevel = myControl.myC_property.C_property.Level; //获取击杀怪物之前，玩家的等级;
		myControl.AddExp (myEnemyProperty.Exp);
		if (myControl.myC_property.C_property.Level != AtPlayerLevel) {
			myCharacterAttackControl.PlayerLevelEffect ();
		}
		// The object lives 3 more seconds, so the calls below still reach its components.
		Destroy (this.gameObject, 3f);
		myCharacterAttackControl.RemoveEnemyList (this.gameObject.GetInstanceID ());
		myControl.Damage = false;
		
		this.GetComponent<EnemyAI> ().Death = true;
		DeathInJudgeIsDropGoods ();//死亡后判断掉落物品

		Camera.main.GetComponent<AudioSource>().PlayOneShot (DeathSound);
		// A saved counter under "killenemylevel" grows by one per enemy death, boss cascade deaths
		// included.
		int nn = PlayerPrefs.GetInt ("killenemylevel");
		nn++;
		PlayerPrefs.SetInt ("killenemylevel", nn);
	}

	public void PlayerDamageEffect ()
	{
		// Resets the effect's DelayedDisable delay to 0 and plays the damage sound at volume 0.4.
		DamageEffect.SetActive (true);
		DamageEffect.GetComponent<DelayedDisable> ().delayed = 0.0f;


		Camera.main.GetComponent<AudioSource>().PlayOneShot (DamageSound, 0.4f);

	}

	//技能攻击设置参数
	public void SkillInAttackParameterSet (Vector3 selfVec, string skillName)
	{
		// Searches root 怪物技能攻击, then this transform's element, then the skill's element, whose
		// attributes give Lenght, High and the damage animation name and whose children give the
		// offset and the three hit arrays. If nothing matches, the previous skill's values stay.
		atSkillName=skillName;
		
		XmlNodeList nodelist = xmlDoc.SelectSingleNode ("怪物技能攻击").ChildNodes;
		foreach (XmlElement equipnode in nodelist) {
			if (equipnode.Name == this.transform.name) {
				foreach (XmlElement myequip in equipnode) {
					if (myequip.Name == skillName) {
						Lenght = float.Parse (myequip.GetAttribute ("Lenght"), CultureInfo.InvariantCulture);
						High = float.Parse (myequip.GetAttribute ("High"), CultureInfo.InvariantCulture);
						DamageAnimName = myequip.GetAttribute ("Damage");
						foreach (XmlElement myskill in myequip) {
							if (myskill.Name== "攻击X位置偏移") {
								attackPosiOffsetX=float.Parse(myskill.InnerText, CultureInfo.InvariantCulture);	
							}
							if (myskill.Name== "伤害时间") {
								hurtTime =CreateStrReturnFloatArray(myskill.InnerText);
							}
							if (myskill.Name== "伤害百分比") {
								hurtPercent =CreateStrReturnFloatArray(myskill.InnerText);
							}
							if (myskill.Name== "击打停留时间") {
								hurtWallTime =CreateStrReturnFloatArray(myskill.InnerText);
							}
						}
						// Restarts the hit sequence, so the first hit waits hurtTime[0] seconds.
						atHurtTime=hurtTime[0];
						hurtIndex=0;
					}
				}
			}
			
		}
		// The offset follows facing: with offset 0.5 and selfVec.x = 2, centre x is 2.5 when
		// rotation.y (a quaternion component) is positive, otherwise 1.5.
		atSelfVec = selfVec + new Vector3 (this.transform.rotation.y > 0 ? attackPosiOffsetX : -attackPosiOffsetX, 0, 0);
		//玩家此时须攻击时声音播放
		string filepath = "Sound/怪物/";
		filepath += ReturnParamString (this.gameObject.name, atSkillName, "攻击声音");
		AudioClip attackSoundClip=Resources.Load(filepath) as AudioClip;
		// A clip that fails to load is simply not played.
		if (attackSoundClip != null) {
			Camera.main.GetComponent<AudioSource>().PlayOneShot (attackSoundClip, 0.4f);
		}
	}
	/// <summary>
	/// Returns the text of the first child named paramName under this transform's skill element, or
	/// string.Empty. It also sets atSkillName, and resets the hit sequence when the skill exists
	/// but lacks the parameter.
	/// </summary>
	public string ReturnParamString(string enemyName, string skillName,string paramName)
	{
		atSkillName=skillName;
		
		XmlNodeList nodelist = xmlDoc.SelectSingleNode ("怪物技能攻击").ChildNodes;
		foreach (XmlElement equipnode in nodelist) {
			if (equipnode.Name == this.transform.name) {
				foreach (XmlElement myequip in equipnode) {
					if (myequip.Name == skillName) {

						foreach (XmlElement myskill in myequip) {
							if (myskill.Name== paramName) {
								return myskill.InnerText;
							}
						}
						atHurtTime=hurtTime[0];
						hurtIndex=0;
					}
				}
			}
			
		}
		return string.Empty;
	}
	//技能攻击实行
	private void skillInAttack()
	{
		// While the enemy plays its own damage animation, the countdown pauses and the player's
		// Damage flag is cleared.
		if (myDamageAnimControl.IsDamage) {
			myControl.Damage = false;
			return;
		}
		if( hurtTime.Length==0)
		{
			return;
		}
		if(atHurtTime>0)
		{
			atHurtTime-=Time.deltaTime;
		}
		else
		{
			bool atattack=false;
			// The hit test runs once per countdown expiry, against the player's position at that
			// moment.
			if(Mathf.Abs(AtCharacterPosi.position.x-atSelfVec.x)<=Lenght)
			{
				if(Mathf.Abs(AtCharacterPosi.position.y-atSelfVec.y)<=High)
				{
					atattack=true;

				}
			}
			// Next wait is the next delay, or the last one repeated. With hurtTime {0.2, 0.5}: hit
			// 0 lands after 0.2 s and the wait becomes 0.5; hit 1 lands after 0.5 s; then
			// hurtIndex is 2 and the skill ends.
			atHurtTime=hurtTime[hurtIndex+1<hurtTime.Length?hurtIndex+1:hurtIndex];
			if(atattack)
			{
				Debug.Log("Attack");
				if(this.DamageAnimName!=string.Empty)
				{
					// Turns the player to y = -90 when this enemy is left of the player, else 90.
					// This only happens for skills that name a damage animation.
					AtCharacterPosi.eulerAngles=new Vector3(0,this.transform.position.x<AtCharacterPosi.position.x?-90:90,0);
				}
				// A player not yet in the damage state starts the named animation. One already in
				// it instead gets this hit's wait time.
				if(!myControl.Damage)
				{
					myControl.DamagePlayer(this.DamageAnimName);
				}
				else
				{
					myControl.myDamageAnimControl.DamageWaitTime=hurtWallTime[hurtIndex];
				}


				// Base damage is ATK − FYL/3, truncated, then scaled by this hit's percentage. ATK
				// 100 and FYL 60 give 80, and 1.5 turns that into 120.
				int HurtValue = (int)(myEnemyProperty.ATK-(myControl.myC_property.C_property.GetSecondPropertyValue(SecondPropertyEnum.FYL)/3f));
				HurtValue=(int)(HurtValue*hurtPercent[hurtIndex]);

				// With BJ and MZ at 0, the critical and hit branches need a roll of exactly 0, so
				// the result is nearly always a dodge or plain damage.
				float BJ=0;
				float MZ=0;

				float HB=myControl.myC_property.C_property.GetSecondPropertyValue(SecondPropertyEnum.HB);

				ReduceHPStruct reduceHpStruct = new ReduceHPStruct ();
				//伤害实施
				reduceHpStruct = numerationTwicReduceHP(HurtValue,BJ,MZ,HB);
				// Only positive damage lowers HP and plays the hit effect. The floating text
				// always shows, without the "-N" part when damage is 0.
				if(reduceHpStruct.reduceHP>0)
				{
					myControl.ReduceHP (reduceHpStruct.reduceHP);
					myCharacterAttackControl.PlayerDamageEffect ();
				}
				myControl.myC_hdTextControl.InstanceText (reduceHpStruct.effectName+(reduceHpStruct.reduceHP==0?string.Empty:"-"+reduceHpStruct.reduceHP.ToString()),reduceHpStruct.color);
			}
			hurtIndex++;
			// After the last hit, the skill clears itself and skillInAttack goes idle until the
			// next SkillInAttackParameterSet.
			if(hurtIndex>=hurtTime.Length)
			{
					myControl.Damage = false;
					hurtTime=new float[0];
					atHurtTime=0;
			}
		}
	}
	//把逗号分隔的字符串转换为数组
	private float[] CreateStrReturnFloatArray(string createStr)
	{
		// Counts commas to size the array, then parses each segment. "0.2,0.5" has one comma, so
		// size 2: "0.2" is parsed at the comma, and "0.5" once its last character is appended. An
		// empty string returns {0}.
		int count = 0;
		for (int i = 0; i < createStr.Length; i++) {
			if (createStr[i] == ',') {
				count++;
			}
		}
		float[] result = new float[count + 1];
		string part = string.Empty;
		int index = 0;
		for (int i = 0; i < createStr.Length; i++) {
			bool isLast = i == createStr.Length - 1;
			if (createStr[i] == ',' || isLast) {
				if (isLast) {
					part += createStr[i];
				}
				result[index] = float.Parse(part, CultureInfo.InvariantCulture);
				index++;
				part = string.Empty;
			} else {
				part += createStr[i];
			}
		}
		return result;
	}
	//判断怪物死亡后是否丢出物品
	private void DeathInJudgeIsDropGoods()
	{
		Equip mye = new Equip ();
		List<Equip> mye3 = new List<Equip> ();
		EquipTypeEnum mef = (EquipTypeEnum)Random.Range(0,System.Enum.GetValues(typeof(EquipTypeEnum)).Length);
		// Rounds the level down to a multiple of 5, then clamps it to 5–80. Level 37 gives 35,
		// level 3 gives 5, level 92 gives 80.
		int equiplevel = myEnemyProperty.Level - myEnemyProperty.Level % 5;
		EquipQualityEnum myeqp = EquipQualityEnum.White;
		Color myecolor = Color.white;
		if (equiplevel < 5) {
			equiplevel = 5;
		}
		if (equiplevel > 80) {
			equiplevel = 80;
		}
		bool[] IsGoodsAppear = new bool[System.Enum.GetValues (typeof(DropGoodsEnum)).Length];


		//是否是boss
		if(myEnemyProperty.IsBoss)
		{
			//红色品阶的boss有几件掉落，然后判断有几件的装备品阶为橙色
			int RandomResult = Random.Range(1,30);
			// Bosses of rank SenYu roll extra items: a 70% chance of 2–4, otherwise 2–7. Each item
			// gets its own type and a 1–50 quality roll: White 10, Blue 17, Purple 11, Orange 12.
			if(myEnemyProperty.EnemyRank==ScreenRankEnum.SenYu)
			{
				int nn;
				if(Random.Range(1,11)<=7)
				{
					nn = Random.Range (2,5);
				}
				else
				{
					nn = Random.Range (2,8);
				}

				for(int i=0;i<nn;i++)
				{
					mef = (EquipTypeEnum)Random.Range(0,System.Enum.GetValues(typeof(EquipTypeEnum)).Length);
					RandomResult = Random.Range(1,51);
					if(RandomResult>=1&&RandomResult<=10)
					{
						myeqp = EquipQualityEnum.White;

					}
					if(RandomResult>=11&&RandomResult<=27)
					{
						myeqp = EquipQualityEnum.Blue;
					}
					if(RandomResult>=28&&RandomResult<=38)
					{
						myeqp = EquipQualityEnum.PurPle;
					}
					if(RandomResult>=39&&RandomResult<=50)
					{
						myeqp = EquipQualityEnum.Orange;
					}
					Equip ses = new Equip ();
					// Orange equipment uses levels that are multiples of 10, so an odd multiple of
					// 5 is dropped by 5 for this item alone: 25 becomes 20, and 5 drops no orange.
					int itemlevel = equiplevel;
					if(myeqp==EquipQualityEnum.Orange &&itemlevel%10!=0)
					{
						itemlevel-=5;
					}

					if(itemlevel>0)
					{

						ses.InitEquip (mef, itemlevel, myeqp);
						mye3.Add (new Equip());
						mye3[mye3.Count - 1].AssignEquip (ses);
					}
				}

			}

			// For SenYu bosses, RandomResult now holds the last item's 1–50 roll, not the 1–29
			// one. Equipment drops on 1–12 either way, with quality White 1–5, Blue 6–9, Purple
			// 10–12.
			if(RandomResult>=1&&RandomResult<=5)
			{
				myeqp = EquipQualityEnum.White;
			}
			if(RandomResult>=6&&RandomResult<=9)
			{
				myeqp = EquipQualityEnum.Blue;
			}
			if(RandomResult>=10&&RandomResult<=12)
			{
				myeqp = EquipQualityEnum.PurPle;
			}
			if(RandomResult>=1&&RandomResult<=12)
			{
				if(equiplevel>0)
				{
					IsGoodsAppear[(int)DropGoodsEnum.Equip]=true;
				}
			}
			// Ticket chance is 25 in 100.
			RandomResult = Random.Range(1,101);
			int judgelevel=0;
			judgelevel = 25;
			if(RandomResult>=1&&RandomResult<=judgelevel)
			{
				IsGoodsAppear[(int)DropGoodsEnum.Ticket] = true;
			}
		}
		else if(this.transform.localScale.y==1)
		{
			// Scale-1 enemies: equipment drops on 6 of 69 (White 1–3, Blue 4–6). A separate 1–34
			// roll gives HP on 1–3 and MP on 4–5. Non-boss enemies smaller than scale 1 drop
			// nothing.
			int RandomResult = Random.Range(1,70);

			if(RandomResult>=1&&RandomResult<=3)
			{
				myeqp = EquipQualityEnum.White;
			}
			if(RandomResult>=4&&RandomResult<=6)
			{
				myeqp = EquipQualityEnum.Blue;
			}
			if(RandomResult>=1&&RandomResult<=6)
			{
				IsGoodsAppear[(int)DropGoodsEnum.Equip]=true;
			}
			RandomResult = Random.Range(1,35);
			if(RandomResult>=1 && RandomResult<=3)
			{
				IsGoodsAppear[(int)DropGoodsEnum.HP]=true;
			}
			if(RandomResult>=4&&RandomResult<=5)
			{
				IsGoodsAppear[(int)DropGoodsEnum.MP]=true;
			}
		}
		else if(this.transform.localScale.y>1)
		{
			// Larger enemies: equipment drops on 9 of 34 (White 1–4, Blue 5–7, Purple 8–9).
			int RandomResult = Random.Range(1,35);
			
			if(RandomResult>=1&&RandomResult<=4)
			{
				myeqp = EquipQualityEnum.White;
			}
			if(RandomResult>=5&&RandomResult<=7)
			{
				myeqp = EquipQualityEnum.Blue;
			}
			if(RandomResult>=8&&RandomResult<=9)
			{
				myeqp = EquipQualityEnum.PurPle;
			}
			if(RandomResult>=1&&RandomResult<=9)
			{
				IsGoodsAppear[(int)DropGoodsEnum.Equip]=true;
			}
			RandomResult = Random.Range(1,16);
			
			if(RandomResult>=1 && RandomResult<=5)
			{
				IsGoodsAppear[(int)DropGoodsEnum.HP]=true;
			}
			// A roll of 5 satisfies both ranges, so HP and MP both drop.
			if(RandomResult>=5&&RandomResult<=8)
			{
				IsGoodsAppear[(int)DropGoodsEnum.MP]=true;
			}
		}

		// At most one item per DropGoodsEnum value, spawned in enum order.
		for (int i=0;i<System.Enum.GetValues (typeof(DropGoodsEnum)).Length;i++) 
		{
			if(IsGoodsAppear[i])
			{
				
				//生成物品..
				GameObject dropGoods=createDropGoods((DropGoodsEnum)i);
				string g = string.Empty;
				switch((DropGoodsEnum)i)
				{
					case DropGoodsEnum.HP:
						dropGoods.GetComponent<DropGoods>().InitGoods(DropGoodsEnum.HP);
						g="HP bottle";
						break;
					case DropGoodsEnum.MP:
						dropGoods.GetComponent<DropGoods>().InitGoods(DropGoodsEnum.MP);	
						g="Mana bottle";
						break;
					case DropGoodsEnum.Equip:
						// Uses the unclamped-by-quality equiplevel, plus the last rolled type and
						// quality. Every path that flags Equip also sets White, Blue or Purple, so
						// the colour switch has no Orange case to cover.
						mye.InitEquip (mef, equiplevel, myeqp);
						//根据装备品阶生成物品的颜色

						switch(mye.EquipQuality)
						{
						case EquipQualityEnum.White:
							myecolor=new Color(1,1,1);
							break;
						case EquipQualityEnum.Blue:
							myecolor=new Color(0.19f,0.39f,1);
							break;
						case EquipQualityEnum.PurPle:
							myecolor=new Color(0.58f,0.24f,1f);
							break;
						}
						dropGoods.GetComponent<DropGoods>().InitGoods(mye.EquipLevel.ToString()+"."+mye.EquipName,mye.EquipSpriteIconName,myecolor,DropGoodsEnum.Equip);
						dropGoods.GetComponent<DropGoods>().dropEquip=new Equip();//分配转载容量
						dropGoods.GetComponent<DropGoods>().dropEquip.AssignEquip(mye);//数据的分配
						g=ConvertNameItem.Instance.ConverAll(mye.EquipName);
						break;
					case DropGoodsEnum.Ticket:
						dropGoods.GetComponent<DropGoods>().InitGoods("森狱挑战门票",string.Empty,new Color(0.58f,0.24f,1),DropGoodsEnum.Ticket);
						g="Ticket ";
						break;
				}
			}
		}
		// The SenYu boss items, which may be Orange, each get their own drop object.
		for(int i=0;i<mye3.Count;i++)
		{
			string wname = string.Empty;
			switch (mye3[i].EquipQuality)
			{
			case EquipQualityEnum.White:
				myecolor=new Color(1,1,1);
				break;
			case EquipQualityEnum.Blue:
				myecolor=new Color(0.19f,0.39f,1);
				break;
			case EquipQualityEnum.PurPle:
				myecolor=new Color(0.58f,0.24f,1f);
				break;
			case EquipQualityEnum.Orange:
				myecolor=new Color(1f,0.62f,0);
				break;
				
			}
			GameObject dropGoods=createDropGoods(DropGoodsEnum.Equip);
			dropGoods.GetComponent<DropGoods>().InitGoods(mye3[i].EquipLevel.ToString()+"."+mye3[i].EquipName,mye3[i].EquipSpriteIconName,myecolor,DropGoodsEnum.Equip);

			dropGoods.GetComponent<DropGoods>().dropEquip=new Equip();//分配转载容量
			dropGoods.GetComponent<DropGoods>().dropEquip.AssignEquip(mye3[i]);//数据的分配
			wname=ConvertNameItem.Instance.ConverAll(mye3[i].EquipName);
		}
	}
	//获取怪守运动速度和击打，死亡声音
	private void SetMoveAndDamageAndDeathSound()
	{
		// Only this transform's element is read. A missing sound element keeps the inspector clip.
		XmlNodeList nodelist = xmlDoc.SelectSingleNode ("怪物技能攻击").ChildNodes;
		foreach (XmlElement equipnode in nodelist) {
			if (equipnode.Name == this.transform.name) {
				string filepath=string.Empty;
				foreach (XmlElement myequip in equipnode) {
					if (myequip.Name == "受伤声音") {
						filepath="Sound/怪物/"+myequip.InnerText;
						DamageSound=Resources.Load(filepath)as AudioClip;
					}
					if (myequip.Name == "死亡声音") {
						filepath="Sound/怪物/"+myequip.InnerText;
						DeathSound=Resources.Load(filepath)as AudioClip;
					}
				}
				
			}
		}
	}
	//创建掉落物品
	private GameObject createDropGoods(DropGoodsEnum myGoods)
	{
		GameObject ga = Instantiate (DropGoodsUIGa [(int)myGoods], Vector3.zero,Quaternion.identity) as GameObject;
		Vector3 vv= new Vector3(0,0,0);
		// Scatters the item up to ±0.3 in x and −0.2 to +0.15 in y around the enemy.
		vv=this.transform.position+new Vector3(Random.Range(-0.3f,0.3f),Random.Range(-0.2f,0.15f),0);
		
		// z is y's 0–1 position between the bottom edge (MoveRightDown.y → 0) and the top edge
		// (MoveLeftUP → 1). InverseLerp clamps it, so the later y clamp leaves it unchanged.
		vv.z=Mathf.InverseLerp(myControl.MoveRightDown.y,myControl.MoveLeftUP.position.y,vv.y);
		float addX=0;


		if(myControl.m_autocontroll)
		{
			// Under auto control, the right bound is pulled in by 0.4.
			addX=0.4f;
		}
		//控制物品的生成范围在走的范围内..
		if(vv.x<=myControl.MoveLeftUP.position.x)
		{
			vv.x=myControl.MoveLeftUP.position.x;
		}
		if(vv.x>=myControl.MoveRightDown.x-addX)
		{
			vv.x=myControl.MoveRightDown.x-addX;
		}
		if(vv.y<=myControl.MoveRightDown.y)
		{
			vv.y=myControl.MoveRightDown.y;
		}
		if(vv.y>=myControl.MoveLeftUP.position.y)
		{
			vv.y=myControl.MoveLeftUP.position.y;
		}
		
		ga.transform.position=vv;
		return ga;
	}
	//计算玩家之死的承受伤害

	private struct ReduceHPStruct
	{
		/// <summary>
		/// Outcome of one hit: HP lost, the label shown and its colour.
		/// </summary>
		public int reduceHP;
		public string effectName;
		public Color color;
		public ReduceHPStruct(int re, string eff, Color col)
		{
			reduceHP=re;
			effectName=eff;
			color=col;
		}
	}
	/// <summary>
	/// Checks critical, then dodge, then hit, then plain, and the first that applies returns.
	/// </summary>
	private ReduceHPStruct numerationTwicReduceHP(int baseReduceHP,float BJ,float MZ,float EnemyHB)
	{
		//基本伤害
		if (baseReduceHP <= 0) {
			// Non-positive damage becomes a random 0–4 (integer upper bound exclusive). ATK 20
			// against FYL 90 gives −10, so the hit does 0–4.
			baseReduceHP=Random.Range(0,5);
		}
		ReduceHPStruct re = new ReduceHPStruct ();
		float rL = Random.Range(0f,1f);
		//判断发生暴击
		if(rL<=BJ*0.5f)
		{

			re.reduceHP=baseReduceHP*2;
			re.effectName="Critical";
			re.color=new Color(1,1,0);
			return re;
		}
		
		//判断发生闪避
		float rU =Random.Range(0f,1f);//rL 与 rU构成Random范围
		// The dodge chance is the player's HB × 0.7, so HB 0.3 gives about 21%.
		if(rU<=EnemyHB*0.7f)
		{
			
			re.reduceHP=0;
			re.color=Color.white;
			re.effectName="Dodge";
			return re;
		}
		
		//判断发生命中
		float aa = Random.Range(0f,1f);
		if(aa<=MZ)
		{
			
			// A hit adds 20%, truncated: 80 becomes 96.
			re.reduceHP=(int)(baseReduceHP*1.2f);
			re.color=new Color(1,0.4f,0);
			re.effectName="Hit";
			return re;
		}
		//没有发生事件
		re.reduceHP=baseReduceHP;
		re.color=new Color(1,0,0);
		return re;
	}
}
