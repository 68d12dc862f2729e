/*
 * Drives the AI character's state each frame. It turns input-style flags into Animator parameters,
 * pins the character prefab to a fixed position, ticks HP/MP regeneration and updates skill
 * cooldown overlays. Attack, RunSkill and SkillAnim act as one-frame requests that setAnim pushes
 * to the Animator and then clears. Attack is kept alive by hitIntervalTime for AttackIntervalTime
 * after each press. HP, MP and experience changes are sent as Messenger broadcasts rather than
 * written to the property component here. Death stops regeneration and cooldowns, but animation
 * and positioning keep running.
 */
using UnityEngine;
using System.Collections;
using System;

public class AIcontroller : MonoBehaviour {
    //作为角色动画 属性 控制 

    [HideInInspector]
    public bool Idle;
    [HideInInspector]
    public bool Run;

    public bool m_showEffect;

    [HideInInspector]
    public bool Jump;
    [HideInInspector]
    public bool RunSkill;

    [HideInInspector]
    public bool Attack;
    [HideInInspector]
    public bool Damage;
    [HideInInspector]
    public bool Death;

    public GameObject DamageEffect;

    public Transform CharacterCreatePosi;
    public Transform MoveLeftUP;
    public float[] SkillCoolingTime;
    public UISprite[] SkillCoolingShadeUI;
    public float[] RevocerHPAndMPCoolingTime;
    public UISprite[] RevocerHPAndMPCoolingShadeUI;

    public Vector3 MoveRightDown;

    /// <summary>
    /// One flag per CharacterSkillEnum value. setAnim sends each one to the Animator bool that has
    /// the enum member's name, then clears it.
    /// </summary>
    [HideInInspector]
    public bool[] SkillAnim = new bool[Enum.GetValues(typeof(CharacterSkillEnum)).Length];              //四个技能动作
    public AIProperty myC_property;
    public AIAttackcontroll myC_AttackControl;
    public Animator myCharacterAnim;
    private Animator myDamageCharacterAnim;
    public GameObject AtCharacterPrefab;
    public DamageAnimControl myDamageAnimControl;

    private AudioClip DamageSound;
    private AudioClip DeathSound;

    public bool isRunattack;
    /// <summary>
    /// How long Attack stays true after a press or after the last frame the attack is held.
    /// </summary>
    public float AttackIntervalTime = 0.45f;//点击时间间隔
    private bool isAttackHit;                                               //每次点击只会有一次触发攻击行为
    /// <summary>
    /// Remaining time that keeps Attack true. It is refreshed each frame while isPressAttack is
    /// set.
    /// </summary>
    private float hitIntervalTime;
    public float MoveSpeed = 9;
    public bool isPressAttack;

    private float atHPAndMPRevocerTime;
    private float moveSpeedProperty;
    /// <summary>
    /// Animator speed multiplier used only while attacking; set in Start to AtkSpeed + 1.
    /// </summary>
    public float attackSpeedProperty;
    /// <summary>
    /// Remaining cooldown per skill, indexed by CharacterSkillEnum value rather than by UI slot.
    /// </summary>
    private float[] atSkillCoolingTime;
    private float[] atRevocerHPAndMPCoolingTime;
    private AIUIHealth myC_hdTextControl;
    private bool isPlayerMoveSound;

    public AnimationsClipList m_listClip;

    /// <summary>
    /// These first-time flags make each AnimationsClipList clip swap run once per stretch of the
    /// matching state; they are reset when that state ends.
    /// </summary>
    [HideInInspector]
    public bool m_fistClickAtk = false;
    [HideInInspector]
    public bool m_firstIdle = false;
    [HideInInspector]
    public bool m_firstRun = false;
    [HideInInspector]
    public bool m_firstDamge = false;
    [HideInInspector]
    public bool m_firstRunAtk = false;

    // Use this for initialization
    void Start() {

        myC_hdTextControl = GameObject.Find("AIHPGUI").GetComponent<AIUIHealth>();
        MoveLeftUP = GameObject.Find("MoveLeftUp_Ai").transform;
        CharacterCreatePosi = GameObject.Find("AICreatePosi").transform;
        AtCharacterPrefab.transform.position = CharacterCreatePosi.position;
        m_listClip = FindObjectOfType<AnimationsClipList>();
        this.moveSpeedProperty = 1f;
        // An AtkSpeed of 0.2, for example, makes attack animations play at 1.2× speed.
        this.attackSpeedProperty = myC_property.AtkSpeed + 1;
        atSkillCoolingTime = new float[SkillCoolingTime.Length];
        atRevocerHPAndMPCoolingTime = new float[RevocerHPAndMPCoolingTime.Length];
        SetMoveAndDamageAndDeathSound();

        // Without an Animator on this object, the children of AtCharacterPrefab are searched. The
        // child with DamageAnimControl supplies the damage animator, and the last grandchild found
        // with an Animator becomes the main animator.
        if (GetComponent<Animator>() == null)
        {
            foreach (Transform chil in AtCharacterPrefab.transform)
            {
                if (chil.GetComponent<DamageAnimControl>() != null)
                {
                    myDamageCharacterAnim = chil.GetComponent<Animator>();
                    myDamageAnimControl = chil.GetComponent<DamageAnimControl>();
                }
                foreach (Transform chilChil in chil)
                {
                    if (chilChil.GetComponent<Animator>() != null)
                    {
                        myCharacterAnim = chilChil.GetComponent<Animator>();
                    }
                }
            }
        }
        else
        {
            myCharacterAnim = GetComponent<Animator>();
        }

        // Running one frame of animation and positioning here applies the initial Animator state
        // before the first Update.
        animControl();
        CharacterMove();

        this.myC_property.curHp = this.myC_property.MaxHp;
        myC_hdTextControl.UpdateHPBar(this.myC_property.curHp, this.myC_property.MaxHp);

    }
    // Update is called once per frame
    void Update() {
        animControl();
        CharacterMove();

        // Animation and placement above still run after death so the death animation plays.
        // Regeneration and cooldowns stop.
        if (Death) { return; }

        RevocerHpAndMp();
        CoolingSet();
    }

    public void HPRevocer()
    {
    }

    public void MPRevocer()
    {
    }

    /// <summary>
    /// The HP change is broadcast as an event; the bar is then redrawn from the property's current
    /// values.
    /// </summary>
    public void AddHP(int val)
    {
        Messenger.Broadcast<int>("AddHP", val);
        myC_hdTextControl.UpdateHPBar(myC_property.curHp, myC_property.MaxHp);
    }
    public void ReduceHP(int val)
    {
        Messenger.Broadcast<int>("ReduceHP", val);
        Debug.Log("D222");
        // Death is checked right after the broadcast, which relies on the listener having already
        // lowered curHp.
        if (myC_property.curHp <= 0)
        {
            PlayerDeath();
            Debug.Log("Die");
        }
    }
    public void AddMP(int val)
    {
        Messenger.Broadcast<int>("AddMP", val);
    }
    public void ReduceMP(int val)
    {
        Messenger.Broadcast<int>("ReduceMP", val);
    }
    public void AddExp(int val)
    {
        Messenger.Broadcast<int>("AddExp", val);
    }

    //每次控制角色动作时 判断状态
    private void animControl()
    {
        // Works out this frame's Attack, RunSkill and Damage from the press and run flags, then
        // always calls setAnim, even after death.
        if (!Death)
        {
            // An attack while running becomes a run skill; the run-attack clip swap happens only
            // on the first frame of that state.
            if (this.isRunattack && this.Attack)
            {
                if (!m_firstRunAtk)
                {
                    m_listClip.ChangerClipRunAtk();
                    m_firstRunAtk = true;
                    Debug.Log("First RunAtk");
                }
                this.RunSkill = true;
            }
            else
            {
                RunSkill = false;
                m_firstRunAtk = false;
            }

            // Attacking cancels running and running-attack.
            if (this.Attack) { this.Run = this.isRunattack = false; m_firstRun = false; }
            // While the attack stays pressed, the interval is refilled every frame, so Attack
            // cannot lapse mid-hold.
            if (this.isPressAttack)
            {
                if (!m_fistClickAtk)
                {
                    m_listClip.ChangerClipAttack();
                    m_fistClickAtk = true;
                    Debug.Log("First Atk");
                }
                this.hitIntervalTime = AttackIntervalTime;
                this.Attack = true;
            }

            // After release, Attack stays true until the interval drains. Once it reaches zero the
            // click flag resets, so the next press swaps the attack clip again.
            if (this.hitIntervalTime > 0)
            {
                this.Attack = true;
                this.hitIntervalTime -= Time.deltaTime;
            }
            else
            {
                this.hitIntervalTime = 0;
                this.Attack = false;
                m_fistClickAtk = false;
            }
            // With no enemies remaining, the damage state is cleared.
            if (EnemyCreateControl.EnemtSumNumBer == 0)
            {
                this.Damage = false;
            }
        }
        setAnim();
    }

    //动画控制器
    private void setAnim()
    {
        // Attack speed scales the Animator only on attacking frames; all other states play at
        // normal speed.
        myCharacterAnim.speed = this.Attack ? 1 * this.attackSpeedProperty : 1;
        myCharacterAnim.SetBool("Run", this.Run);
        myCharacterAnim.SetBool("Damage", this.Damage);
        myCharacterAnim.SetBool("Death", this.Death);
        //受伤时不释放技能和攻击
        if (!Damage)
        {
            // While Damage is true these requests never reach the Animator, yet they are still
            // cleared below, so attacks and skills requested during damage are dropped.
            myCharacterAnim.SetBool("RunSkill", this.RunSkill);
            myCharacterAnim.SetBool("Attack", this.Attack);
            for (int i = 0; i < SkillAnim.Length; i++)
            {
                myCharacterAnim.SetBool(((CharacterSkillEnum)i).ToString(), SkillAnim[i]);
            }
        }
        // Clearing the one-frame request flags means a caller must set them again every frame to
        // keep them active.
        RunSkill = false;
        Attack = false;
        for (int i = 0; i < SkillAnim.Length; i++)
        {
            SkillAnim[i] = false;
        }
    }

    public void DamagePlayer(string DamageName)
    {
        // An empty damage name maps to the "EmptyDamage" Animator bool, so the damage animator
        // always receives some parameter.
        myDamageCharacterAnim.SetBool(DamageName == string.Empty ? ("EmptyDamage") : (DamageName), true);
        m_listClip.ChangerClipDmage();
        this.Damage = true;
        myCharacterAnim.SetBool("Damage", this.Damage);
        Camera.main.GetComponent<AudioSource>().PlayOneShot(DamageSound);
    }
    public void PlayerDeath()
    {
        // Guards against running the death sound and end-game call more than once.
        if (this.Death)
        {
            return;
        }
        Camera.main.GetComponent<AudioSource>().PlayOneShot(DeathSound);
        myCharacterAnim.SetBool("Death", this.Death);
        this.isPressAttack = false;
        this.Death = true;
        BattleArenaControll.Instance.EndGame(true);
    }

    //角色在游戏中的由上到下移动
    private void CharacterMove()
    {
        Vector3 tempPosi = AtCharacterPrefab.transform.position;
        tempPosi.x = MoveRightDown.x;
        tempPosi.y = MoveRightDown.y;
        // InverseLerp maps y to 0 at MoveRightDown.y and 1 at MoveLeftUP's y. With y just set to
        // MoveRightDown.y, the result here is 0.
        tempPosi.z = Mathf.InverseLerp(MoveRightDown.y, MoveLeftUP.position.y, tempPosi.y);//显示时越来越近，反之越远
        AtCharacterPrefab.transform.position = tempPosi;
    }

    private void RevocerHpAndMp()
    {
        // Accumulates frame time and ticks once per elapsed second.
        if (atHPAndMPRevocerTime < 1)
        {
            atHPAndMPRevocerTime += Time.deltaTime;
        }
        else
        {
            atHPAndMPRevocerTime = 0;
            // Each tick adds a sixtieth of the regen value, truncated, plus 1. For example,
            // RegenHP 90 gives 1 + 1 = 2 HP per second.
            this.AddHP((int)(this.myC_property.RegenHP / 60) + 1);
            this.AddMP((int)(this.myC_property.RegenMP / 60) + 1);
        }
    }

    private void CoolingSet()
    {
        for (int i = 0; i < SkillCoolingShadeUI.Length; i++)
        {
            // Each overlay slot i reads the skill name assigned to shortcut i+1; empty slots are
            // skipped.
            string tempSkillString = PlayerPrefs.GetString("Skill" + (i + 1) + "IsShortcuts", string.Empty);
            if (tempSkillString == string.Empty) { continue; }
            // Enum.Parse throws ArgumentException for a stored name that is not a
            // CharacterSkillEnum member.
            int tempNum = (((int)(CharacterSkillEnum)Enum.Parse(typeof(CharacterSkillEnum), tempSkillString)));

            // Counts the cooldown down and sets the overlay fill to remaining / total. For
            // example, 2.5 s left of 5 s gives 0.5.
            if (atSkillCoolingTime[tempNum] > 0)
            {
                atSkillCoolingTime[tempNum] -= Time.deltaTime;
                SkillCoolingShadeUI[i].fillAmount = atSkillCoolingTime[tempNum] / SkillCoolingTime[tempNum];
            }
            // A cooldown starts when layer 0 is in the Animator state named after the skill, and
            // only once the previous cooldown has run out.
            AnimatorStateInfo tempStateInfo = myCharacterAnim.GetCurrentAnimatorStateInfo(0);
            if (tempStateInfo.IsName(((CharacterSkillEnum)tempNum).ToString()))
            {
                if (atSkillCoolingTime[tempNum] <= 0)
                {
                    atSkillCoolingTime[tempNum] = SkillCoolingTime[tempNum];
                }
            }
        }

        for (int i = 0; i < RevocerHPAndMPCoolingTime.Length; i++)
        {
            // These recovery cooldowns only count down and update their overlays.
            if (this.atRevocerHPAndMPCoolingTime[i] > 0)
            {
                atRevocerHPAndMPCoolingTime[i] -= Time.deltaTime;
                RevocerHPAndMPCoolingShadeUI[i].fillAmount = this.atRevocerHPAndMPCoolingTime[i] / RevocerHPAndMPCoolingTime[i];
            }
        }
    }

    private void SetMoveAndDamageAndDeathSound()
    {
        string tempMoveSound = "Sound/角色/";
        string tempDeathSound = "Sound/角色/";
        string tempDamageSound = "Sound/角色/";
        tempMoveSound += "SJSWomanMove";
        tempDeathSound += "DeathMan";
        tempDamageSound += "DamageMan";
        // Loaded once from Resources; the "as" cast leaves a field null if the asset is missing or
        // is not an AudioClip.
        DamageSound = Resources.Load(tempDamageSound) as AudioClip;
        DeathSound = Resources.Load(tempDeathSound) as AudioClip;
    }


    /// <summary>
    /// Reflects only this frame's requests. setAnim clears the flags, so the answer depends on
    /// whether it is called before or after this object's Update.
    /// </summary>
    public bool IsAttackOrSkill()
    {
        if (Attack == true)
        {
            return true;
        }
        for (int i = 0; i < this.SkillAnim.Length; i++)
        {
            if (this.SkillAnim[i] == true)
            {
                return true;
            }
        }
        return false;
    }

    //UI上的响应按键点击――――――――――――――――――――――――――――
    //攻击
    public void AttackTrueUI()
    {
        if (Death)
        {
            return;
        }
        // Ignored after death. Pressing also fills the attack interval, so Attack holds for at
        // least AttackIntervalTime.
        Attack = isPressAttack = true;
        hitIntervalTime = AttackIntervalTime;
    }
    public void AttackFalseUI()
    {
        // hitIntervalTime is not reset, so animControl still keeps Attack true until the current
        // interval drains.
        Attack = isPressAttack = false;
    }

    //技能1
    public void Skill1TrueUI()
    {
        string tempSkillString_1 = PlayerPrefs.GetString("Skill1IsShortcuts", string.Empty);
        if (tempSkillString_1 == string.Empty) { return; }
        int tempNum1 = (((int)(CharacterSkillEnum)Enum.Parse(typeof(CharacterSkillEnum), tempSkillString_1)));
    }
    //技能2
    public void Skill2TrueUI()
    {
        string tempSkillString_2 = PlayerPrefs.GetString("Skill2IsShortcuts", string.Empty);
        if (tempSkillString_2 == string.Empty) { return; }
        int tempNum2 = (((int)(CharacterSkillEnum)Enum.Parse(typeof(CharacterSkillEnum), tempSkillString_2)));
    }
    //技能3
    public void Skill3TrueUI()
    {
        string tempSkillString_3 = PlayerPrefs.GetString("Skill3IsShortcuts", string.Empty);
        if (tempSkillString_3 == string.Empty) { return; }
        int tempNum3 = (((int)(CharacterSkillEnum)Enum.Parse(typeof(CharacterSkillEnum), tempSkillString_3)));
    }
    //――――――――――――――――――――――――――――――――――――――

    private IEnumerator WaitSetActive(float waitTime, GameObject ga, bool state)
    {
        // Coroutine that sets the given object's active state after waitTime seconds.
        yield return new WaitForSeconds(waitTime);
        ga.SetActive(state);
    }


}
