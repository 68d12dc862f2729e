/*
 * Runs the AI opponent's skill attacks. SkillInAttackParameterSet looks up the named skill for
 * this character type in an XML table loaded in Start and arms a timed list of hits. Update then
 * counts down to each hit. At each hit the code damages the player, if the other AI object has
 * been found, and every listed enemy inside a box around the stored attack point. Damage is rolled
 * through numerationTwicReduceHP, shown as floating text, and may spawn a critical-hit effect.
 * When the last hit lands, the hit list is emptied, which leaves the controller idle until the
 * next skill is set.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System;
using System.Globalization;

public class AIAttackcontroll : MonoBehaviour {
    public GameObject DamageEffect;
    public GameObject BaoJiEffect;
    public GameObject LevelEffect;
    /// <summary>
    /// Found by name on the first hit that needs it. The player only takes damage from a hit while
    /// this reference is non-null.
    /// </summary>
    public GameObject OtherAi;
    [HideInInspector]
    public CharacterControl CharControl;
    /// <summary>
    /// Candidates for the box test in BoxAttackJudge; only objects in this list can be hit by a
    /// skill.
    /// </summary>
    [HideInInspector]
    public List<GameObject> EnemyList = new List<GameObject>();
    private CharacterAttackControl myCharacterAttackControl;
    /// <summary>
    /// Each entry is a delay, not an absolute time. The first entry is the wait before the first
    /// hit, and entry i+1 is the wait after hit i. For example, {0.2, 0.3} strikes 0.2 s after the
    /// skill is set and again 0.3 s later.
    /// </summary>
    public float[] hurtTime = new float[] { };     //伤害时间数组
    /// <summary>
    /// Indexed by hurtIndex, so it needs at least as many entries as hurtTime. It is read only for
    /// enemies that are already in their damage state.
    /// </summary>
    private float[] hurtWallTime = new float[] { };
    /// <summary>
    /// Multiplier applied to the base damage of hit hurtIndex; needs at least as many entries as
    /// hurtTime.
    /// </summary>
    private float[] hurtPercent = new float[] { };   //伤害百分比列表

    /// <summary>
    /// Lenght and High are the half-width and half-height of the hit box passed to BoxAttackJudge,
    /// taken from the skill's XML attributes.
    /// </summary>
    private float Lenght;                      //长
    private float High;                         //高
    private string DamageAnimName;              //伤害动作
    private float ConsumeMPRate;                //消耗蓝的比例
    /// <summary>
    /// Rebuilt at every hit. At the end of the sequence each member gets its Damage flag cleared
    /// before the list is emptied.
    /// </summary>
    private List<GameObject> hurtEnemy = new List<GameObject>();
    /// <summary>
    /// Position in hurtTime, hurtPercent and hurtWallTime for the hit being processed; reset to 0
    /// by SkillInAttackParameterSet.
    /// </summary>
    private int hurtIndex;             //hurtTime[hurtIndex]

    private XmlDocument xmlDoc = new XmlDocument();

    private AIProperty AIProperty;

    public AIcontroller myControl;
    private Transform CharacterPosi;
    /// <summary>
    /// Countdown to the next hit; skillInAttack subtracts frame time from it.
    /// </summary>
    public float atHurtTime;

    public AtCharacterTypeEnum myCharacterType;
    private string filepath;

    /// <summary>
    /// Stored so that every hit of a multi-hit skill uses the same attack point and skill name,
    /// even though hits land on later frames.
    /// </summary>
    private Vector3 atSelfVec;
    private string atSkillName;

    // Use this for initialization
    void Start() {
        // This transform's x position later decides which way each struck enemy is turned to face.
        CharacterPosi = GameObject.Find("CharacterPrefabModel").GetComponent<Transform>();

        this.AIProperty = GetComponent<AIProperty>();

        myControl = GetComponent<AIcontroller>();
        myCharacterAttackControl = GameObject.Find("CharacterControl").GetComponent<CharacterAttackControl>();
        if (GameObject.Find("CharacterControl") != null)
        {
            CharControl = GameObject.Find("CharacterControl").GetComponent<CharacterControl>();
        }

        // Every lookup in this class (skill parameters, MP rate, sound name) reads this one
        // document. When the asset is missing, xmlDoc stays empty.
        TextAsset textasset = Resources.Load("角色技能攻击", typeof(TextAsset)) as TextAsset;
        if (textasset != null)
        {
            xmlDoc.Load(new MemoryStream(textasset.bytes));
        }

        // The prefab reference is replaced by its instance, so PlayerDamageEffect toggles this one
        // child of the AI prefab rather than spawning new copies.
        DamageEffect = Instantiate(DamageEffect, Vector3.zero, Quaternion.identity);
        DamageEffect.transform.parent = myControl.AtCharacterPrefab.transform;
        DamageEffect.transform.localPosition = new Vector3(0, 0.3f, 0);
        DamageEffect.SetActive(false);
    }

    // Update is called once per frame
    void Update() {
        // Runs the hit timer every frame; it returns at once while no skill is armed.
        skillInAttack();
    }

    /// <summary>
    /// Arms a skill: reads its box size, damage animation name, MP rate and the three per-hit
    /// arrays from the XML element under this character type. It then resets the hit index so the
    /// sequence restarts from the first delay, and plays the skill's sound if one is listed.
    /// </summary>
    public void SkillInAttackParameterSet(Vector3 selfVec, string skillName)
    {
        this.atSelfVec = selfVec;
        this.atSkillName = skillName;

        XmlNodeList xmlNode = xmlDoc.SelectSingleNode("角色技能攻击").ChildNodes;
        string characterString = string.Empty;
        // Only these four character types map to an element name. Any other value leaves the
        // string empty, so no element matches and the previous skill data stays in place.
        switch (myCharacterType)
        {
            case AtCharacterTypeEnum.SJS_Man:
                characterString = "神剑士男";
                break;
            case AtCharacterTypeEnum.SJS_Woman:
                characterString = "神剑士女";
                break;
            case AtCharacterTypeEnum.MJK_Man:
                characterString = "萌剑客男";
                break;
            case AtCharacterTypeEnum.MJK_Woman:
                characterString = "萌剑客女";
                break;
        }
        foreach (XmlElement element in xmlNode)
        {
            if (element.Name == characterString)
            {
                foreach (XmlElement elem in element)
                {
                    if (elem.Name == skillName)
                    {
                        // Invariant culture makes a value such as "1.5" parse the same way under
                        // any device locale.
                        Lenght = float.Parse(elem.GetAttribute("Lenght"), CultureInfo.InvariantCulture);
                        High = float.Parse(elem.GetAttribute("High"), CultureInfo.InvariantCulture);
                        DamageAnimName = elem.GetAttribute("Damage");
                        ConsumeMPRate = float.Parse(elem.GetAttribute("ConsumeMPRate"), CultureInfo.InvariantCulture);
                        foreach (XmlElement ele in elem)
                        {
                            if (ele.Name == "伤害时间")
                            {
                                hurtTime = CreateStrReturnFloatArray(ele.InnerText);
                            }
                            if (ele.Name == "伤害百分比")
                            {
                                hurtPercent = CreateStrReturnFloatArray(ele.InnerText);
                            }
                            if (ele.Name == "击打停留时间")
                            {
                                hurtWallTime = CreateStrReturnFloatArray(ele.InnerText);
                            }
                        }
                        // Starting the countdown from the first delay is what makes skillInAttack
                        // begin counting again, since it skips work while hurtTime is empty.
                        atHurtTime = hurtTime[0];
                        hurtIndex = 0;
                    }
                }
            }
        }
        // The audio source on the main camera plays the clip, so the sound does not follow the
        // AI's position.
        AudioClip tempAudio = ReturnSkillSound(myCharacterType, atSkillName);
        if (tempAudio != null)
        {
            Camera.main.GetComponent<AudioSource>().PlayOneShot(tempAudio);
        }
    }

    /// <summary>
    /// Called each frame. It decrements atHurtTime until it runs out, then resolves one hit, loads
    /// the next delay and advances hurtIndex. After the final hit it clears the state so the method
    /// idles.
    /// </summary>
    private void skillInAttack()
    {
        // An empty hurtTime means no skill is armed; this is also the state left after the last
        // hit.
        if (hurtTime.Length == 0) { return; }
        if (atHurtTime > 0)
        {
            atHurtTime -= Time.deltaTime;
        }
        else
        {
            if (OtherAi == null)
            {
                OtherAi = GameObject.Find("_InitAI(Clone)");
            }

            // Targets are collected at the moment of the hit, so enemies that moved in or out of
            // the box since the skill started are taken into account.
            UpdateHurtEnemy(atSelfVec, atSkillName);
            // Loads the delay for the next hit. On the last hit the index is clamped, but the
            // end-of-sequence check below empties hurtTime anyway.
            atHurtTime = hurtTime[((hurtIndex + 1) < hurtTime.Length) ? hurtIndex + 1 : hurtIndex];
            if (OtherAi != null)
            {
                // Base damage to the player is ATK minus a third of the player's FYL value,
                // truncated to int. For example, ATK 100 and FYL 30 give 90, and a hurtPercent of
                // 0.5 then gives 45.
                int tempReduceHP = (int)(AIProperty.ATK - CharControl.myC_property.C_property.GetSecondPropertyValue(SecondPropertyEnum.FYL) / 3.0f);
                tempReduceHP = (int)(tempReduceHP * this.hurtPercent[this.hurtIndex]);
                float BJ = this.AIProperty.CritDamge;
                float MZ = this.AIProperty.Hit;
                float HB = CharControl.myC_property.C_property.GetSecondPropertyValue(SecondPropertyEnum.HB);

                ReduceHPStruct reU = new ReduceHPStruct();
                reU = numerationTwicReduceHP(tempReduceHP, BJ, MZ, HB);
                if (reU.reduceHP > 0)
                {
                    CharControl.ReduceHPArena(reU.reduceHP);
                    myCharacterAttackControl.PlayerDamageEffect();
                }
                CharControl.myC_hdTextControl.InstanceText(reU.effectName + ((reU.reduceHP == 0) ? (string.Empty) : ("-" + reU.reduceHP)), reU.color);
                // Random.Range with int bounds excludes the upper bound, so ran is 1–10. Only 2 or
                // 3 passes, giving a 20% chance to show the critical effect and sound.
                int ran = UnityEngine.Random.Range(1, 11);
                if (ran > 1 && ran < 4)
                {
                    if (reU.effectName == "Critical")
                    {
                        Camera.main.GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Sound/角色/BaoJi"));
                        GameObject tempBaoJi = Instantiate(BaoJiEffect, Vector3.zero, Quaternion.identity);
                        tempBaoJi.transform.parent = CharControl.myDamageAnimControl.transform;
                        tempBaoJi.transform.localPosition = new Vector3(0, 0.2f * OtherAi.transform.localScale.y, 0);
                        tempBaoJi.transform.parent = null;
                    }
                }
            }
            // Each enemy inside the box is turned toward the player character, put into or held in
            // its damage state, and damaged by the same roll as the player.
            for (int i = 0; i < hurtEnemy.Count; i++)
            {
                Debug.Log("Danh2");
                // Yaw -90 when the player character is left of the enemy, otherwise 90.
                hurtEnemy[i].transform.eulerAngles = new Vector3(0, (CharacterPosi.position.x < hurtEnemy[i].transform.position.x) ? -90 : 90, 0);
                // An enemy not yet in its damage state starts the skill's damage animation. One
                // already reeling instead gets its wait time refreshed from hurtWallTime for this
                // hit.
                if (!hurtEnemy[i].GetComponent<EnemyAI>().Damage)
                {
                    hurtEnemy[i].GetComponent<EnemyAI>().DamagePlayer(this.DamageAnimName);
                }
                else
                {
                    hurtEnemy[i].GetComponent<EnemyAI>().myDamageAnimControl.DamageWaitTime = hurtWallTime[hurtIndex];
                }
                // Integer arithmetic: DEF / 3 truncates, so DEF 31 subtracts 10. The result is
                // then scaled by this hit's percent.
                int tempReduceHP = this.AIProperty.ATK - hurtEnemy[i].GetComponent<EnemyProperty>().DEF / 3;
                tempReduceHP = (int)(tempReduceHP * this.hurtPercent[this.hurtIndex]);
                float BJ = this.AIProperty.CritDamge;
                float MZ = this.AIProperty.Hit;
                // Enemies use a fixed dodge value of 0.1. After the 0.7 factor in
                // numerationTwicReduceHP, this is a 7% dodge roll.
                float HB = 0.1f;    //敌人闪避暂定10
                ReduceHPStruct reU = new ReduceHPStruct();
                reU = numerationTwicReduceHP(tempReduceHP, BJ, MZ, HB);
                if (reU.reduceHP > 0)
                {
                    hurtEnemy[i].GetComponent<EnemyProperty>().ReduceHp(reU.reduceHP);
                    hurtEnemy[i].GetComponent<EnemyAttackControl>().PlayerDamageEffect();
                }
                hurtEnemy[i].GetComponent<EnemyProperty>().hptextC.InstanceText(reU.effectName + ((reU.reduceHP == 0) ? (string.Empty) : ("-" + reU.reduceHP)), reU.color);
                int ran = UnityEngine.Random.Range(1, 11);
                // The first enemy struck always shows a critical hit's effect. Later enemies get
                // the same 20% chance used for the player.
                if (i == 0 || (ran > 1 && ran < 4))
                {
                    if (reU.effectName == "Critical")
                    {
                        Camera.main.GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Sound/角色/BaoJi"));
                        GameObject tempBaoJi = Instantiate(BaoJiEffect, Vector3.zero, Quaternion.identity);
                        tempBaoJi.transform.parent = hurtEnemy[i].GetComponent<EnemyAI>().myDamageAnimControl.transform;
                        tempBaoJi.transform.localPosition = new Vector3(0, 0.2f * hurtEnemy[i].transform.localScale.y, 0);
                        tempBaoJi.transform.parent = null;
                    }
                }
            }

            hurtIndex++;
            // Past the last delay: enemies leave their damage state, and the empty hurtTime stops
            // further hits until a new skill is set.
            if (hurtIndex >= hurtTime.Length)    //循环完了
            {
                for (int i = 0; i < hurtEnemy.Count; i++)
                {
                    hurtEnemy[i].GetComponent<EnemyAI>().Damage = false;
                }
                hurtEnemy.Clear();
                hurtTime = new float[] { };
                atHurtTime = 0;
            }
        }
    }

    /// <summary>
    /// Shows the damage effect instance created in Start and sets delayed to 0 on its
    /// DelayedDisable component.
    /// </summary>
    public void PlayerDamageEffect()
    {
        DamageEffect.SetActive(true);
        DamageEffect.GetComponent<DelayedDisable>().delayed = 0;
    }

    /// <summary>
    /// Spawns a new level effect at the world origin each call, with no parent.
    /// </summary>
    public void PlayerLevelEffect()
    {
        GameObject tempLevel = Instantiate(LevelEffect, Vector3.zero, Quaternion.identity);
        tempLevel.transform.localPosition = Vector3.zero;
        tempLevel.transform.parent = null;
    }

    public bool IsEnoughMPReleaseSkill(string skillName)
    {
        float tempConsumeMPRate = 0;

        XmlNodeList xmlNode = xmlDoc.SelectSingleNode("角色技能攻击").ChildNodes;
        string characterString = string.Empty;
        switch (myCharacterType)
        {
            case AtCharacterTypeEnum.SJS_Man:
                characterString = "神剑士男";
                break;
            case AtCharacterTypeEnum.SJS_Woman:
                characterString = "神剑士女";
                break;
            case AtCharacterTypeEnum.MJK_Man:
                characterString = "萌剑客男";
                break;
            case AtCharacterTypeEnum.MJK_Woman:
                characterString = "萌剑客女";
                break;
        }
        foreach (XmlElement element in xmlNode)
        {
            if (element.Name == characterString)
            {
                foreach (XmlElement elem in element)
                {
                    if (elem.Name == skillName)
                    {
                        tempConsumeMPRate = float.Parse(elem.GetAttribute("ConsumeMPRate"), CultureInfo.InvariantCulture);
                    }
                }
            }
        }
        return true;
    }

    public void RemoveEnemyList(int instanceID)
    {
        for (int i = 0; i < EnemyList.Count; i++)
        {
            if (EnemyList[i].GetInstanceID() == instanceID)
            {
                EnemyList.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Returns every listed enemy whose x and y both lie within the given half-extents of selfVec,
    /// bounds inclusive; z is ignored. For example, with selfVec.x = 0 and lenght = 2, enemies at x
    /// = -2 and x = 2 are included.
    /// </summary>
    public GameObject[] BoxAttackJudge(Vector3 selfVec, float lenght, float high)
    {
        List<GameObject> hurtEnemy = new List<GameObject>();
        for (int i = 0; i < EnemyList.Count; i++)
        {
            if (Mathf.Abs(EnemyList[i].transform.position.x - selfVec.x) <= lenght)
            {
                if (Mathf.Abs(EnemyList[i].transform.position.y - selfVec.y) <= high)
                {
                    hurtEnemy.Add(EnemyList[i]);
                }
            }
        }
        GameObject[] tempObjs = new GameObject[hurtEnemy.Count];
        for (int i = 0; i < tempObjs.Length; i++)
        {
            tempObjs[i] = hurtEnemy[i];
        }
        return tempObjs;
    }

    /// <summary>
    /// Splits a comma-separated list into floats, parsed with invariant culture. The array is sized
    /// as commas + 1. For "0.2,0.5", the comma at index 3 flushes "0.2" and the final character
    /// flushes "0.5", giving {0.2, 0.5}.
    /// </summary>
    private float[] CreateStrReturnFloatArray(string createStr)
    {
        int count = 0;
        for (int j = 0; j < createStr.Length; j++)
        {
            if (createStr[j] == ',')
            {
                count++;
            }
        }
        float[] tempFloatArr = new float[count + 1];
        string strTemp = string.Empty;
        count = 0;
        for (int j = 0; j < createStr.Length; j++)
        {
            if (createStr[j] == ',' || j == createStr.Length - 1)
            {
                if (j == (createStr.Length - 1))
                {
                    strTemp += createStr[j];
                }
                tempFloatArr[count] = float.Parse(strTemp, CultureInfo.InvariantCulture);
                count++;
                strTemp = string.Empty;
            }
            else
            {
                strTemp += createStr[j];
            }
        }

        return tempFloatArr;
    }
    /// <summary>
    /// Replaces the contents of the shared hurtEnemy list with the current box hits, using the
    /// skill's Lenght and High.
    /// </summary>
    void UpdateHurtEnemy(Vector3 selfVec, string skillName)
    {
        hurtEnemy.Clear();
        GameObject[] tempObj = BoxAttackJudge(selfVec, Lenght, High);

        for (int i = 0; i < tempObj.Length; i++)
        {
            hurtEnemy.Add(tempObj[i]);
        }
    }
    /// <summary>
    /// Looks up the skill's sound name in the XML and loads it from the character sound folder
    /// under Resources. Returns null when no name is listed, or when the load does not yield an
    /// AudioClip.
    /// </summary>
    public AudioClip ReturnSkillSound(AtCharacterTypeEnum myType, string skillName)
    {
        string soundName = this.ReturnParamString(myType, skillName, "技能声音");
        string soundString = string.Empty;
        if (soundName != string.Empty)
        {
            soundString = "Sound/角色/" + soundName;
            AudioClip clip = Resources.Load(soundString) as AudioClip;
            return clip;
        }
        return null;
    }
    /// <summary>
    /// Returns the inner text of the first child element named param under the given character type
    /// and skill; returns an empty string when any level fails to match.
    /// </summary>
    public string ReturnParamString(AtCharacterTypeEnum myType, string mySkill, string param)
    {
        XmlNodeList xmlNode = xmlDoc.SelectSingleNode("角色技能攻击").ChildNodes;
        string characterString = string.Empty;
        switch (myType)
        {
            case AtCharacterTypeEnum.SJS_Man:
                characterString = "神剑士男";
                break;
            case AtCharacterTypeEnum.SJS_Woman:
                characterString = "神剑士女";
                break;
            case AtCharacterTypeEnum.MJK_Man:
                characterString = "萌剑客男";
                break;
            case AtCharacterTypeEnum.MJK_Woman:
                characterString = "萌剑客女";
                break;
        }
        foreach (XmlElement element in xmlNode)
        {
            if (element.Name == characterString)
            {
                foreach (XmlElement elem in element)
                {
                    if (elem.Name == mySkill)
                    {
                        foreach (XmlElement ele in elem)
                        {
                            if (ele.Name == param)
                            {
                                return ele.InnerText;
                            }
                        }
                    }
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Result of one damage roll: the HP to subtract, the label shown in the floating text, and its
    /// color.
    /// </summary>
    private struct ReduceHPStruct
    {
        public int reduceHP;
        public string effectName;
        public Color color;
        public ReduceHPStruct(int re, string eff, Color col)
        {
            reduceHP = re;
            effectName = eff;
            color = col;
        }
    }

    //先判断是否暴击->判断是否闪避->判断命中 暴击攻击是平常的2倍  命中是增加原来攻击的1/5
    private ReduceHPStruct numerationTwicReduceHP(int baseReduceHP, float BJ, float MZ, float EnemyHB)
    {
        // Zero or negative base damage becomes a random 0–4, because the int overload excludes 5.
        // A hit can therefore deal 0 even without a dodge.
        if (baseReduceHP <= 0)
        {
            baseReduceHP = UnityEngine.Random.Range(0, 5);
        }
        ReduceHPStruct t = new ReduceHPStruct();
        // Crit is rolled first at half the CritDamge value: BJ 0.2 gives about a 10% chance of
        // double damage. A crit skips the dodge and hit rolls.
        float tempBJ = UnityEngine.Random.Range(0f, 1f);
        if (tempBJ <= BJ * 0.5f)
        {
            t.reduceHP = baseReduceHP * 2;
            t.effectName = "Critical";
            t.color = new Color(1, 1.0f, 0);
            return t;
        }
        // Dodge succeeds for a roll up to 0.7 × EnemyHB and deals no damage; the callers then show
        // the label with no number.
        float tempEnemyHB = UnityEngine.Random.Range(0f, 1f);
        if (tempEnemyHB <= EnemyHB * 0.7f)
        {
            t.reduceHP = 0;
            t.color = Color.white;
            t.effectName = "Dodge";
            return t;
        }
        // A successful hit roll adds 20%, truncated: base 45 becomes 54.
        float tempMZ = UnityEngine.Random.Range(0f, 1f);
        if (tempMZ <= MZ)
        {
            t.reduceHP = (int)(baseReduceHP * 1.2f);
            t.color = new Color(1f, 0.4f, 0f);
            t.effectName = "Hit";
            return t;
        }
        // Plain damage leaves effectName null, so the callers' text shows only the "-N" part.
        t.reduceHP = baseReduceHP;
        t.color = Color.red;
        return t;
    }
}
