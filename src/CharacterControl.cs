/*
 * Drives the player hero every frame. It turns joystick input and UI button flags into animator
 * booleans, moves the hero model and keeps it inside a rectangle, and counts down skill and potion
 * cooldowns. Awake and Start find the hero model through the "_InitCharacter" object, choose its
 * animators, load its sounds and fill HP, MP and the HUD. The "Arena" scene uses its own HP pool
 * and a pinned position. Update calls animControl, which ends in setAnim, even after death, and
 * only then stops if dead; otherwise it moves the hero, regenerates HP and MP, and updates
 * cooldowns. Attack, RunSkill and SkillAnim are one-frame requests: setAnim sends them to the
 * animator and then clears them. AutoAttack switches on a mode in which CharacterMove walks the
 * hero to the nearest enemy and holds attack.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

public class CharacterControl : MonoBehaviour
{
    /// <summary>
    /// Seconds that one attack press keeps Attack true. animControl reloads hitIntervalTime from
    /// this value and counts it down.
    /// </summary>
    public float AttackIntervalTime = 0.45f;
    /// <summary>
    /// Divided by 10 and scaled by moveSpeedProperty, so 9 with a multiplier of 1 moves the hero
    /// 0.9 units per second at full joystick.
    /// </summary>
    public float MoveSpeed = 9;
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
    public UISprite HUDEffect;
    public GameObject DeathReturnTown;
    [HideInInspector]
    public bool[] SkillAnim = new bool[Enum.GetValues(typeof(CharacterSkillEnum)).Length];
    public JoystackControlUI myJoystack;
    public Transform CharacterCreatePosi;
    /// <summary>
    /// Its position gives the lowest x and highest y the hero may reach; MoveRightDown gives the
    /// highest x and lowest y.
    /// </summary>
    public Transform MoveLeftUP;
    /// <summary>
    /// Indexed by CharacterSkillEnum value, not by shortcut slot. atSkillCoolingTime holds the
    /// seconds left for each skill.
    /// </summary>
    public float[] SkillCoolingTime;
    /// <summary>
    /// Indexed by shortcut slot 0 to 2, matching the PlayerPrefs keys "Skill1IsShortcuts" to
    /// "Skill3IsShortcuts".
    /// </summary>
    public UISprite[] SkillCoolingShadeUI;
    /// <summary>
    /// Index 0 is the HP potion and index 1 the MP potion. The shade array and
    /// atRevocerHPAndMPCoolingTime use the same indexes.
    /// </summary>
    public float[] RevocerHPAndMPCoolingTime;
    public UISprite[] RevocerHPAndMPCoolingShadeUI;
    public Vector3 MoveRightDown;
    [HideInInspector]
    public CharacterHDTextControl myC_hdTextControl;
    [HideInInspector]
    public CharacterProperty myC_property;
    [HideInInspector]
    public CharacterKnapsack myKnapsack;
    [HideInInspector]
    public CharacterAttackControl myC_AttackControl;
    /// <summary>
    /// Main animator for run, attack, skill and death states. myDamageCharacterAnim only receives
    /// the damage-type bools set by DamagePlayer.
    /// </summary>
    Animator myCharacterAnim;
    Animator myDamageCharacterAnim;
    /// <summary>
    /// The hero model that is rotated, moved and clamped. It comes from
    /// CharacterProperty.CharacterPrefab, not from this object's own transform.
    /// </summary>
    public GameObject AtCharacterPrefab;
    [HideInInspector]
    public DamageAnimControl myDamageAnimControl;
    AudioClip DamageSound;
    AudioClip DeathSound;
    /// <summary>
    /// Set while the hero runs. Together with Attack it raises RunSkill in animControl.
    /// </summary>
    public bool isRunattack = false;
    bool isAttackHit;
    /// <summary>
    /// Seconds Attack still stays true. Each frame it is above zero, animControl sets Attack again,
    /// because setAnim clears Attack.
    /// </summary>
    float hitIntervalTime = 0;
    /// <summary>
    /// Held attack request. While it is true, animControl refills hitIntervalTime every frame.
    /// </summary>
    public bool isPressAttack = false;
    bool m_isArena = false;
    /// <summary>
    /// Builds up frame time so regeneration happens once per second.
    /// </summary>
    float atHPAndMPRevocerTime = 0;
    /// <summary>
    /// These hold the stat value plus 1 and are used as multipliers, so a stat of 0 leaves speed
    /// unchanged.
    /// </summary>
    float moveSpeedProperty;
    float attackSpeedProperty;
    float[] atSkillCoolingTime;
    float[] atRevocerHPAndMPCoolingTime;
    /// <summary>
    /// Lets CharacterMove call Play or Pause only when the Run state starts or ends, not every
    /// frame.
    /// </summary>
    bool isPlayerMoveSound = false;

    public AnimationsClipList m_listClip;
    public bool m_fistClickAtk = false;

    /// <summary>
    /// These flags make each ChangerClip call happen once when a state starts, instead of every
    /// frame it lasts.
    /// </summary>
    private bool m_firstIdle;
    private bool m_firstRun;
    private bool m_firstDamge;
    private bool m_firstRunAtk;
    void Awake()
    {
        // In the arena the model is placed and turned to 90 degrees before Start runs; Start
        // places it again without turning it.
        if (Application.loadedLevelName == "Arena")
        {
            AtCharacterPrefab = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>().CharacterPrefab;
            AtCharacterPrefab.transform.position = CharacterCreatePosi.position;
            AtCharacterPrefab.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
            m_isArena = true;
        }
    }

    void Start()
    {
        // Cached for the MP check in CoolingSet. Skill1TrueUI and the cooldown loop read
        // PlayerPrefs again each time.
        nskill1 = PlayerPrefs.GetString("Skill1IsShortcuts", string.Empty);
        nskill2 = PlayerPrefs.GetString("Skill2IsShortcuts", string.Empty);
        nskill3 = PlayerPrefs.GetString("Skill3IsShortcuts", string.Empty);
        myC_hdTextControl = GetComponent<CharacterHDTextControl>();
        myC_AttackControl = GetComponent<CharacterAttackControl>();
        myC_property = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>();
        myKnapsack = GameObject.Find("_InitCharacter").GetComponent<CharacterKnapsack>();
        AtCharacterPrefab = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>().CharacterPrefab;
        AtCharacterPrefab.transform.position = CharacterCreatePosi.position;
        m_listClip = FindObjectOfType<AnimationsClipList>();
        // For example, a stat of 0.25 gives a multiplier of 1.25.
        moveSpeedProperty = myC_property.C_property.GetSecondPropertyValue(SecondPropertyEnum.YDSD) + 1;
        attackSpeedProperty = myC_property.C_property.GetSecondPropertyValue(SecondPropertyEnum.PTGJSD) + 1;
        Debug.Log(myC_property.C_property.GetSecondPropertyValue(SecondPropertyEnum.PTGJSD) + "ATKSPEED");
        // Sized from the inspector arrays. The timers start at 0, so every skill and potion is
        // ready.
        atSkillCoolingTime = new float[SkillCoolingTime.Length];
        atRevocerHPAndMPCoolingTime = new float[RevocerHPAndMPCoolingTime.Length];
        // Must run after myC_property is set above, because it switches on CharacterType.
        SetMoveAndDamageAndDeathSound();
        // Without an Animator on this object, the model's direct children are searched. The child
        // with DamageAnimControl supplies the damage animator, and any grandchild with an Animator
        // becomes the main animator, the last one found winning.
        if (GetComponent<Animator>() == null)
        {
            foreach (Transform transform in AtCharacterPrefab.transform)
            {
                if (transform.GetComponent<DamageAnimControl>() != null)
                {
                    myDamageCharacterAnim = transform.GetComponent<Animator>();
                    myDamageAnimControl = transform.GetComponent<DamageAnimControl>();
                    }

                foreach (Transform t in transform)
                {
                    if (t.GetComponent<Animator>() != null)
                    {
                        myCharacterAnim = t.GetComponent<Animator>();
                    }
                }
            }
        }
        else
        {
            myCharacterAnim = GetComponent<Animator>();
        }
        // A rightward joystick is faked for one frame so CharacterMove turns the model to face +x,
        // if the animator is in Idle or Run. It also clamps the start position. The joystick is
        // then reset.
        myJoystack.FiexdMovePosiNorm = new Vector3(1, 0, 0);
        animControl();
        CharacterMove();
        myJoystack.FiexdMovePosiNorm = new Vector3(0, 0, 0);
        // Outside the arena HP and MP are refilled to max and the whole HUD is redrawn; in the
        // arena only the arena HP pool is refilled.
        if (!m_isArena)
        {
            myC_property.C_property.CurHp = myC_property.C_property.MaxHp;
            myC_property.C_property.CurMp = myC_property.C_property.MaxMp;
            myC_hdTextControl.UpdateHPCount(myKnapsack.GetPropValue(PropEnum.HPPotion));
            myC_hdTextControl.UpdateMPCount(myKnapsack.GetPropValue(PropEnum.MPPotion));
            myC_hdTextControl.UpdateHPBar(myC_property.C_property.CurHp, myC_property.C_property.MaxHp);
            myC_hdTextControl.UpdateMPBar(myC_property.C_property.CurMp, myC_property.C_property.MaxMp);
            myC_hdTextControl.UpdateEXPBar(myC_property.C_property.CurExp, myC_property.C_property.MaxExp);
            myC_hdTextControl.UpdateLevelUI(myC_property.C_property.Level);
        }
        else
        {
            myC_property.C_property.CurHpArena = myC_property.C_property.MaxHpArena;
            myC_hdTextControl.UpdateHPBar(myC_property.C_property.CurHpArena, myC_property.C_property.MaxHpArena);
            myC_hdTextControl.UpdateLevelUI(myC_property.C_property.Level);
        }
        if (m_isArena && myDamageCharacterAnim != null)
        {
            myDamageCharacterAnim.applyRootMotion = true;
            myC_hdTextControl.UpdateHPBar(myC_property.C_property.CurHpArena, myC_property.C_property.MaxHpArena);
            Debug.Log("Apply");
        }
        
    }

    void Update()
    {
        animControl();
        // animControl has already run, so Death keeps reaching the animator while movement,
        // regeneration and cooldowns stop.
        if (Death) return;
        CharacterMove();
        RevocerHpAndMp();
        CoolingSet();
    }

    public void HPRevocer()
    {
        // Needs at least one potion, cooldown slot 0 at zero and HP below max. Otherwise nothing
        // is used.
        if (myKnapsack.GetPropValue(PropEnum.HPPotion) < 1)
            return;
        if (atRevocerHPAndMPCoolingTime[0] <= 0 && (m_isArena ? myC_property.C_property.CurHpArena != myC_property.C_property.MaxHpArena : myC_property.C_property.CurHp != myC_property.C_property.MaxHp))
        {
            // A potion restores 60% of max HP, truncated. For example, max HP 250 gives 150. In the
            // arena both the check and the amount go by the arena's own HP pool.
            int hpValue = (int)((m_isArena ? myC_property.C_property.MaxHpArena : myC_property.C_property.MaxHp) * 0.6f);
            if (!m_isArena)
                AddHP(hpValue);
            else
                AddHPArena(hpValue);
            // CoolingSet counts this down and fills shade slot 0 by the fraction left.
            atRevocerHPAndMPCoolingTime[0] = RevocerHPAndMPCoolingTime[0];
            myKnapsack.ReduceProp(PropEnum.HPPotion);
            myC_hdTextControl.UpdateHPCount(myKnapsack.GetPropValue(PropEnum.HPPotion));
            Camera.main.GetComponent<AudioSource>().PlayOneShot(Resources.Load("Sound/按钮/恢复血") as AudioClip,0.5f);
            myC_hdTextControl.InstanceText("+" + hpValue.ToString(), Color.red);
        }
    }

    public void MPRevocer()
    {
        if (myKnapsack.GetPropValue(PropEnum.MPPotion) < 1)
            return;
        // There is no arena branch: MP always uses the normal pool. For example, max MP 90
        // restores 54.
        if (atRevocerHPAndMPCoolingTime[1] <= 0 && myC_property.C_property.CurMp != myC_property.C_property.MaxMp)
        {
            int mpValue = (int)(myC_property.C_property.MaxMp * 0.6f);
            AddMP(mpValue);
            atRevocerHPAndMPCoolingTime[1] = RevocerHPAndMPCoolingTime[1];
            myKnapsack.ReduceProp(PropEnum.MPPotion);
            myC_hdTextControl.UpdateMPCount(myKnapsack.GetPropValue(PropEnum.MPPotion));
            Camera.main.GetComponent<AudioSource>().PlayOneShot(Resources.Load("Sound/按钮/恢复魔") as AudioClip);
            myC_hdTextControl.InstanceText("+" + mpValue.ToString(), Color.blue);
        }
    }

    public void AddHP(int val)
    {
        // The HP change itself is left to listeners of the broadcast; the bar is then redrawn from
        // CurHp.
        Messenger.Broadcast("AddHP", val);
        myC_hdTextControl.UpdateHPBar(myC_property.C_property.CurHp, myC_property.C_property.MaxHp);
    }

    public void AddHPArena(int val)
    {
        Messenger.Broadcast("AddHPArena", val);
        myC_hdTextControl.UpdateHPBar(myC_property.C_property.CurHpArena, myC_property.C_property.MaxHpArena);
    }

    public void ReduceHP(int val)
    {
        Messenger.Broadcast("ReduceHP", val);
        myC_hdTextControl.UpdateHPBar(myC_property.C_property.CurHp, myC_property.C_property.MaxHp);
        // Death is checked after the broadcast. PlayerDeath returns early once Death is set, so
        // more hits at zero HP change nothing.
        if (myC_property.C_property.CurHp <= 0)
        {
            PlayerDeath();
        }
    }

    public void ReduceHPArena(int val)
    {
        Messenger.Broadcast("ReduceHPArena", val);
        myC_hdTextControl.UpdateHPBar(myC_property.C_property.CurHpArena, myC_property.C_property.MaxHpArena);
        // Same death check as ReduceHP, but against the arena HP pool.
        if (myC_property.C_property.CurHpArena <= 0)
        {
            PlayerDeath();
        }
    }

    public void AddMP(int val)
    {
        Messenger.Broadcast("AddMP", val);
        myC_hdTextControl.UpdateMPBar(myC_property.C_property.CurMp, myC_property.C_property.MaxMp);
    }

    public void ReduceMP(int val)
    {
        Messenger.Broadcast("ReduceMP", val);
        myC_hdTextControl.UpdateMPBar(myC_property.C_property.CurMp, myC_property.C_property.MaxMp);
    }

    public void AddExp(int val)
    {
        Messenger.Broadcast("AddExp", val);
        myC_hdTextControl.UpdateEXPBar(myC_property.C_property.CurExp, myC_property.C_property.MaxExp);
        // The level label is redrawn along with the EXP bar.
        myC_hdTextControl.UpdateLevelUI(myC_property.C_property.Level);
    }

    void animControl()
    {
        if (!Death)
        {
            // RunSkill needs both the running flag and Attack. The clip is swapped only on the
            // first frame of this combination.
            if (isRunattack && Attack)
            {
                if(!m_firstRunAtk)
                {
                    m_listClip.ChangerClipRunAtk();
                    m_firstRunAtk = true;
                    Debug.Log("First RunAtk");
                }
                RunSkill = true;
            }
            else
            {
                RunSkill = false;
                m_firstRunAtk = false;
            }
            
            // Only in manual mode. In auto mode CharacterMove sets Run itself.
            if(!m_autocontroll)
            {
                // Attack here has already been cleared by the previous setAnim, so IsAttackOrSkill
                // only sees flags set since then by UI callbacks.
                if (myJoystack.MovePosiNorm != Vector3.zero && !IsAttackOrSkill())
                {
                    if(!m_firstRun)
                    {
                        m_listClip.ChangerClipRun();
                        m_firstRun = true;
                        Debug.Log("First Run");
                    }
                    Run = this.isRunattack = true;
                }
                // If a skill flag is set while the joystick is pushed, neither branch runs and Run
                // keeps last frame's value.
                if (Attack || myJoystack.MovePosiNorm == Vector3.zero)
                {
                    Run = isRunattack = false;
                    m_firstRun = false;
                } 
            }
          

            // While attack is held, the interval is refilled every frame. After release Attack
            // lasts another AttackIntervalTime, about 27 frames at 60 fps for 0.45 s.
            if (isPressAttack)
            {
                if(!m_fistClickAtk)
                {
                    m_listClip.ChangerClipAttack();
                    m_fistClickAtk = true;
                    Debug.Log("First Atk");
                }
               
                hitIntervalTime = AttackIntervalTime;
                Attack = true;
            }
            if (hitIntervalTime > 0)
            {
                Attack = true;
                hitIntervalTime -= Time.deltaTime;
            }
            else
            {
                // Clearing m_fistClickAtk when the interval ends makes the next press swap the
                // attack clip again.
                hitIntervalTime = 0;
                Attack = false;

                m_fistClickAtk = false;
               
            }

            // In this class Damage is cleared only here, when the static enemy count is zero;
            // DamagePlayer is what sets it.
            if (EnemyCreateControl.EnemtSumNumBer == 0)
            {
                Damage = false;
            }
        }
        setAnim();
    }

    void setAnim()
    {
        // Attack animations play faster by the attack-speed multiplier; for example, 1.3 plays
        // them at 1.3 times speed. Everything else plays at normal speed.
        myCharacterAnim.speed = Attack ? 1f * attackSpeedProperty : 1f;
        myCharacterAnim.SetBool("Run", Run);
        myCharacterAnim.SetBool("Damage", Damage);
        myCharacterAnim.SetBool("Death", Death);
        Idle = myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Idle");
            // While Damage is true these bools are not sent, so the animator keeps their last
            // values.
            if (!Damage)
            {
                myCharacterAnim.SetBool("RunSkill", RunSkill);
                myCharacterAnim.SetBool("Attack", Attack);
                for (int i = 0; i < SkillAnim.Length; i++)
                    myCharacterAnim.SetBool(((CharacterSkillEnum)i).ToString(), SkillAnim[i]);
            }
            // Cleared every frame. Attack comes back from hitIntervalTime in animControl, while
            // skill flags must be set again by a Skill*TrueUI call.
            RunSkill = Attack = false;
            for (int i = 0; i < SkillAnim.Length; i++)
                SkillAnim[i] = false;
    }

    public void DamagePlayer(string DamageName)
    {
        // An empty damage name sets the "EmptyDamage" bool on the damage animator.
        myDamageCharacterAnim.SetBool(DamageName == string.Empty ? "EmptyDamage" : DamageName, true);
        m_listClip.ChangerClipDmage();
        Damage = true;
        myCharacterAnim.SetBool("Damage", Damage);
        Camera.main.GetComponent<AudioSource>().PlayOneShot(DamageSound);
    }

    public void PlayerDeath()
    {
        // Makes death run only once.
        if (Death) return;
        Camera.main.GetComponent<AudioSource>().PlayOneShot(DeathSound);
        m_listClip.ChangerClipDeath();
        Death = true;
        // Turns the HUD sprite black and tweens its alpha from 0 to 1 to fade the screen out.
        HUDEffect.color = new Color(0, 0, 0);
        HUDEffect.GetComponent<TweenAlpha>().from = 0;
        HUDEffect.GetComponent<TweenAlpha>().to = 1;
        HUDEffect.GetComponent<UIPlayTween>().Play(true);
        UnityAdsControll.Instance.ShowAdFull();
        // GetInt returns 0 when the key is missing. At level 5 or above a level-5 white weapon is
        // then added to the knapsack.
        if (myC_property.C_property.Level >= 5 && PlayerPrefs.GetInt("GuideLv5") == 0)
        {
            Equip e = new Equip();
            e.InitEquip(EquipTypeEnum.Weapon, 5, EquipQualityEnum.White);
            myKnapsack.AddEquip(e);
        }
        // The arena ends the match as a loss. Elsewhere DeathReturnTown is switched on after 4
        // seconds.
        if (m_isArena)
        {
            BattleArenaControll.Instance.EndGame(false);
        }
        else
        { 
        StartCoroutine(WaitSetActive(4, DeathReturnTown, true));
        }
        
    }

    void CharacterMove()
    {
        if (myJoystack == null) return;
        // The hero only turns in Idle or Run, by the sign of FiexdMovePosiNorm.x; an x of zero
        // keeps the current facing.
        if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Idle") || myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Run"))
        {
            if (myJoystack.FiexdMovePosiNorm.x > 0)
                AtCharacterPrefab.transform.eulerAngles = new Vector3(0, 90, 0);
            else if (myJoystack.FiexdMovePosiNorm.x < 0)
                AtCharacterPrefab.transform.eulerAngles = new Vector3(0, -90, 0);
        }
        if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Run"))
        {
            if (!isPlayerMoveSound)
                GetComponent<AudioSource>().Play();
            isPlayerMoveSound = true;
            // For example, joystick (1,0,0), frame 0.02 s, MoveSpeed 9 and multiplier 1 give 0.018
            // units this frame.
            move = myJoystack.MovePosiNorm * Time.deltaTime * MoveSpeed / 10 * moveSpeedProperty;
            AtCharacterPrefab.transform.position += move;
        }
        else
        {
            if (isPlayerMoveSound)
                GetComponent<AudioSource>().Pause();
            isPlayerMoveSound = false;
        }
        Vector3 newpos = AtCharacterPrefab.transform.position;
       
        float offset = 0;
        // In auto mode the right edge is pulled in by 0.5 units.
        if (m_autocontroll)
        {
            offset = 0.5f;
        }
        

        if (newpos.x <= MoveLeftUP.position.x)
            newpos.x = MoveLeftUP.position.x;
        if (newpos.x >= MoveRightDown.x - offset)
            newpos.x = MoveRightDown.x - offset;
        if (newpos.y <= MoveRightDown.y)
            newpos.y = MoveRightDown.y;
        if (newpos.y >= MoveLeftUP.position.y)
            newpos.y = MoveLeftUP.position.y;
        // z goes from 0 at the bottom edge to 1 at the top. With a bottom y of -2, a top y of 2
        // and y 0, z is 0.5.
        newpos.z = Mathf.InverseLerp(MoveRightDown.y, MoveLeftUP.position.y, newpos.y);
        // The arena pins x and y to the MoveRightDown corner. z is computed from the clamped y
        // before y is pinned.
        if (!m_isArena)
            AtCharacterPrefab.transform.position = newpos;
        else
        {
            newpos.y = MoveRightDown.y;
            newpos.x = MoveRightDown.x;
            AtCharacterPrefab.transform.position = newpos;
        }
        if (m_autocontroll)
        {
            // While enemies exist, the idle wait is reset to 2 s. A target is picked once and kept
            // in posenemy until Unity reports it destroyed, which makes == null true.
            if (myC_AttackControl.EnemyList.Count > 0)
            {
                m_timewaitgo = 2.0f;
                if (FindClosestTarget() == null)
                    return;

                if (posenemy == null) 
                    posenemy = FindClosestTarget();
                Vector3 poss;
                // The stand point is m_space on the hero's side of the enemy, and the hero faces
                // it. With the enemy at x 3 and the hero at x 5, the target x is 3.58, facing -90.
                if (AtCharacterPrefab.transform.position.x > posenemy.position.x)
                {
                    poss = new Vector3(posenemy.position.x+m_space, posenemy.position.y, posenemy.position.z);
                    AtCharacterPrefab.transform.eulerAngles = new Vector3(0, -90, 0);
                }
                else
                {
                    poss = new Vector3(posenemy.position.x-m_space, posenemy.position.y, posenemy.position.z);
                    AtCharacterPrefab.transform.eulerAngles = new Vector3(0, 90, 0);
                }


                // Within 0.1 units the hero holds attack and stops running. m_firstCheck resets
                // m_fistClickAtk once per approach so the attack clip gets swapped.
                if (Vector3.Distance(AtCharacterPrefab.transform.position, poss) <= 0.1f)
                {
                    
                    isPressAttack = true;
                    Run = false; 
                    if (!m_firstCheck)
                    {
                        m_fistClickAtk = false;
                        m_firstCheck = true;
                        Debug.Log("First");
                    }
                    
                }

                else
                {
                    Run = this.isRunattack = true;
                    // Moves at the same speed as manual running, without overshooting the stand
                    // point.
                    AtCharacterPrefab.transform.position = Vector3.MoveTowards(AtCharacterPrefab.transform.position, poss, Time.deltaTime * MoveSpeed / 10 * moveSpeedProperty);
                }
            }
            else
            {
                // With no enemies the hero releases attack and waits. After m_timewaitgo counts
                // down from 2 s, it walks right facing +x.
                m_firstCheck = false;
                isPressAttack = false;
                Run = false;
                m_timewaitgo -= Time.deltaTime;
                if (m_timewaitgo <= 0.0f)
                {
                    Run = true;
                    isPressAttack = false;
                    AtCharacterPrefab.transform.eulerAngles = new Vector3(0, 90, 0);
                    AtCharacterPrefab.transform.position += (new Vector3(1, 0, 0) * Time.deltaTime * MoveSpeed / 10 * moveSpeedProperty);
                }
            }
        }
            

    }

    public void AutoAttack()
    {
        // Switching auto mode off also releases isPressAttack, so animControl stops refilling the
        // attack interval.
        m_autocontroll = !m_autocontroll;
        if(m_autocontroll == true)
        {
            m_notificationAutoAtk.SetActive(true);
            m_imgAuto.gameObject.SetActive(true);
        }
        else
        {
            isPressAttack = false;
            m_notificationAutoAtk.SetActive(false);
            m_imgAuto.gameObject.SetActive(false);
        }
    }
    Transform FindClosestTarget()
    {

        Transform targetTransform = null;
       
        // Distance is measured from the moved hero model.
        Vector3 currentPosition = AtCharacterPrefab.transform.position;
     
        if (myC_AttackControl.EnemyList.Count > 0)
        {
            targetTransform = myC_AttackControl.EnemyList[0].transform;
            // Linear scan starting from the first entry. On a tie the earlier enemy is kept, and
            // an empty list returns null.
            for (int i = 0; i < myC_AttackControl.EnemyList.Count; i++)
            {
                float Distance = Vector3.Distance(currentPosition, myC_AttackControl.EnemyList[i].transform.position);
                float TargetDistance = Vector3.Distance(currentPosition, targetTransform.transform.position);
                if (Distance < TargetDistance)
                {
                    targetTransform = myC_AttackControl.EnemyList[i].transform;

                }
            }
            
        }

        return targetTransform;
    }

    void RevocerHpAndMp()
    {
        // Every second, each pool gains (int)(stat / 60) + 1. A stat of 150 gives 3 and a stat of
        // 0 gives 1. The accumulator resets to 0, dropping the extra fraction.
        if (atHPAndMPRevocerTime < 1)
        {
            atHPAndMPRevocerTime += Time.deltaTime;
        }
        else
        {
            atHPAndMPRevocerTime = 0;
            if (!m_isArena)
            {
                AddHP((int)(myC_property.C_property.GetSecondPropertyValue(SecondPropertyEnum.HPHFSD) / 60) + 1);
                AddMP((int)(myC_property.C_property.GetSecondPropertyValue(SecondPropertyEnum.MPHFSD) / 60) + 1);
            }
            else
                AddHPArena((int)(myC_property.C_property.GetSecondPropertyValue(SecondPropertyEnum.HPHFSD) / 60) + 1);
        }
    }

    void CoolingSet()
    {
        // Each slot is fully shaded when MP is too low for its cached skill, and cleared
        // otherwise. The cooldown loop below can overwrite this.
        if (nskill1 != string.Empty)
        {
            if (!myC_AttackControl.IsEnoughMPReleaseSkill(nskill1))
            {
                SkillCoolingShadeUI[0].fillAmount = 1f;
            }
            else
            {
                SkillCoolingShadeUI[0].fillAmount = 0f;
            }
        }
        if (nskill2 != string.Empty)
        {
            if (!myC_AttackControl.IsEnoughMPReleaseSkill(nskill2))
            {
                SkillCoolingShadeUI[1].fillAmount = 1f;
            }
            else
            {
                SkillCoolingShadeUI[1].fillAmount = 0f;
            }
        }
        if (nskill3 != string.Empty)
        {
            if (!myC_AttackControl.IsEnoughMPReleaseSkill(nskill3))
            {
                SkillCoolingShadeUI[2].fillAmount = 1f;
            }
            else
            {
                SkillCoolingShadeUI[2].fillAmount = 0f;
            }
        }

        for (int i = 0; i < SkillCoolingShadeUI.Length; i++)
        {
            // Read fresh each frame. Enum.Parse throws if the saved name is not a
            // CharacterSkillEnum value.
            string nskill = PlayerPrefs.GetString("Skill" + (i + 1) + "IsShortcuts", string.Empty);
            if (nskill == string.Empty)
                continue;
            int skillIndex = (int)(CharacterSkillEnum)Enum.Parse(typeof(CharacterSkillEnum), nskill);
            // The shade shows the fraction of cooldown left; 3 of 6 seconds gives 0.5. Once the
            // timer passes zero this loop stops writing, so the MP check above sets what remains.
            if (atSkillCoolingTime[skillIndex] > 0)
            {
                atSkillCoolingTime[skillIndex] -= Time.deltaTime;
                SkillCoolingShadeUI[i].fillAmount = atSkillCoolingTime[skillIndex] / SkillCoolingTime[skillIndex];
            }

            AnimatorStateInfo CurrentAnimatorStateInfo = myCharacterAnim.GetCurrentAnimatorStateInfo(0);
            // The cooldown starts when the animator is in the state named after the skill and the
            // timer is at or below zero, not when the button is pressed.
            if (CurrentAnimatorStateInfo.IsName(((CharacterSkillEnum)skillIndex).ToString()) && atSkillCoolingTime[skillIndex] <= 0)
            {
                atSkillCoolingTime[skillIndex] = SkillCoolingTime[skillIndex];
            }
        }
        // The potion cooldowns set by HPRevocer and MPRevocer count down here.
        for (int i = 0; i < RevocerHPAndMPCoolingTime.Length; i++)
        {
            if (atRevocerHPAndMPCoolingTime[i] > 0)
            {
                atRevocerHPAndMPCoolingTime[i] -= Time.deltaTime;
                RevocerHPAndMPCoolingShadeUI[i].fillAmount = atRevocerHPAndMPCoolingTime[i] / RevocerHPAndMPCoolingTime[i];
            }
        }
    }

    void SetMoveAndDamageAndDeathSound()
    {
        string moveAudioFilePath = "Sound/角色/";
        string myDeathAudioFilePath = "Sound/角色/";
        string myDamageAudioFilePath = "Sound/角色/";
        // Other character types leave the bare folder path for all three clips.
        switch (myC_property.CharacterType)
        {
            case AtCharacterTypeEnum.SJS_Man:
                moveAudioFilePath += "SJSWomanMove";
                myDeathAudioFilePath += "DeathMan";
                myDamageAudioFilePath += "DamageMan";
                break;
            case AtCharacterTypeEnum.SJS_Woman:
                moveAudioFilePath += "SJSWomanMove";
                myDeathAudioFilePath += "DeathWoman";
                myDamageAudioFilePath += "DamageWoman";
                break;
            case AtCharacterTypeEnum.MJK_Man:
                moveAudioFilePath += "MJKManMove";
                myDeathAudioFilePath += "DeathMan";
                myDamageAudioFilePath += "DamageMan";
                break;
            case AtCharacterTypeEnum.MJK_Woman:
                moveAudioFilePath += "MJKWomanMove";
                myDeathAudioFilePath += "DeathWoman";
                myDamageAudioFilePath += "DamageWoman";
                break;
        }
        AudioClip moveAudioClip = Resources.Load(moveAudioFilePath) as AudioClip;
        DamageSound = Resources.Load(myDamageAudioFilePath) as AudioClip;
        DeathSound = Resources.Load(myDeathAudioFilePath) as AudioClip;
        // The move clip goes on this object's AudioSource, which CharacterMove plays and pauses.
        GetComponent<AudioSource>().clip = moveAudioClip;
    }

    public bool IsAttackOrSkill()
    {
        // These flags are cleared by every setAnim, so this only reports requests made since the
        // last one.
        if (Attack) //Check if attack
        {
            return true;
        }
        for (int i = 0; i < SkillAnim.Length; i++)//Check if skill
        {
            if (SkillAnim[i])
                return true;
        }
        return false;
    }

    public void AttackTrueUI()
    {
        // Ignored after death and in auto mode, where CharacterMove drives isPressAttack.
        if (Death) return;
        if (m_autocontroll) return;
        Attack = isPressAttack = true;
        hitIntervalTime = AttackIntervalTime;
    }

    public void AttackFalseUI()
    {
        if (m_autocontroll) return;
        Attack = isPressAttack = false;
        // In the arena isPressAttack stays on after release, so attacks keep repeating.
        if (m_isArena)
            isPressAttack = true;
    }

    public void Skill1TrueUI()
    {
        string nskill = PlayerPrefs.GetString("Skill1IsShortcuts", string.Empty);
        if (nskill == string.Empty)
            return;

        int skillIndex = (int)(CharacterSkillEnum)Enum.Parse(typeof(CharacterSkillEnum), nskill);
        // The saved skill must be learned, affordable in MP and off cooldown. The flag is sent and
        // cleared by the next setAnim.
        if (myC_property.IsLearnSkill((CharacterSkillEnum)Enum.Parse(typeof(CharacterSkillEnum), (nskill))) && (myC_AttackControl.IsEnoughMPReleaseSkill(nskill)) &&
            atSkillCoolingTime[skillIndex] <= 0)
        {
            SkillAnim[skillIndex] = true;
        }
    }

    public void Skill2TrueUI()
    {
        string nskill = PlayerPrefs.GetString("Skill2IsShortcuts", string.Empty);
        if (nskill == string.Empty)
            return;

        int skillIndex = (int)(CharacterSkillEnum)Enum.Parse(typeof(CharacterSkillEnum), nskill);
        // Same checks as Skill1TrueUI, using shortcut slot 2.
        if (myC_property.IsLearnSkill((CharacterSkillEnum)Enum.Parse(typeof(CharacterSkillEnum), (nskill))) && (myC_AttackControl.IsEnoughMPReleaseSkill(nskill)) &&
            atSkillCoolingTime[skillIndex] <= 0)
        {
            SkillAnim[skillIndex] = true;
        }
    }

    public void Skill3TrueUI()
    {
        string nskill = PlayerPrefs.GetString("Skill3IsShortcuts", string.Empty);
        if (nskill == string.Empty)
            return;

        int skillIndex = (int)(CharacterSkillEnum)Enum.Parse(typeof(CharacterSkillEnum), nskill);
        // Same checks as Skill1TrueUI, using shortcut slot 3.
        if (myC_property.IsLearnSkill((CharacterSkillEnum)Enum.Parse(typeof(CharacterSkillEnum), (nskill))) && (myC_AttackControl.IsEnoughMPReleaseSkill(nskill)) &&
            atSkillCoolingTime[skillIndex] <= 0)
        {
            SkillAnim[skillIndex] = true;
        }
    }

    /// <summary>
    /// Runs on this component, so it only continues while this component's coroutines keep running.
    /// </summary>
    private IEnumerator WaitSetActive(float waitTime, GameObject ga, bool state)
    {
        yield return new WaitForSeconds(waitTime);
        ga.SetActive(state);
    }

    /// <summary>
    /// Distance kept from the target in auto mode.
    /// </summary>
    private float m_space = 0.58f;
    /// <summary>
    /// Seconds auto mode waits with no enemies before walking right; reset to 2 each frame while
    /// enemies exist.
    /// </summary>
    public float m_timewaitgo = 2.0f;
    public string nskill1;
    public string nskill2;
    public string nskill3;
    public bool m_autocontroll;
    /// <summary>
    /// Displacement applied in the last frame of manual running.
    /// </summary>
    public Vector3 move;
    /// <summary>
    /// Current auto-mode target, re-picked when null.
    /// </summary>
    public Transform posenemy;
    public GameObject m_notificationAutoAtk;
    /// <summary>
    /// Set once the hero first reaches its target, cleared when no enemies remain.
    /// </summary>
    private bool m_firstCheck;
   
    public UITexture m_imgAuto;
}
