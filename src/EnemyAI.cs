/*
 * Drives one enemy inside the rectangle set by the character controller's MoveLeftUP and
 * MoveRightDown points. Update runs three steps in order: EnemyAIControl picks a target point and
 * attack flags, EnemyMove steps toward that point, and SetAnim copies the flags into the Animator
 * and clears the per-frame ones. The enemy either wanders to random nearby points or, when
 * enraged, chases the character to a stand-off offset and fires attacks through
 * EnemyAttackControl. A child Animator handles damage and fall reactions, and a grandchild or root
 * Animator handles movement and attacks.
 */
using UnityEngine;



public class EnemyAI : MonoBehaviour
{
    private bool isEnrage = false;
    public float MoveSpeed = 4f;
    private bool isOnePosi = true;
    private float atAttackDist = 0f;
    private bool Idle;
    /// <summary>
    /// Holds one flag per attack slot. Index 0 maps to the "Attack" parameter and index i &gt; 0 to
    /// "Skill" + i. Start sizes it from EnemyAttackControl.AttackSize.
    /// </summary>
    private bool[] Attack;
    private bool Run;
    private bool damage = false;
    private bool death = false;

    private const float DiscoverCharacterDist = 2.0f;

    private int attackSize;
    private CharacterControl MyCharacterControl;
    private Vector3 MoveLeftUP;
    private Vector3 MoveRightDown;
    private Transform CharacterPosi;
    private float[] AttackOffsetPosiXS;
    private float[] AttackOffsetPosiYS;

    private float COffsetPosiX;
    private float COffsetPosiY;

    public bool IsEnrage
    {
        get { return isEnrage; }
        set { isEnrage = value; }
    }
    public bool Damage { get { return damage; } set { damage = value; } }
    public bool Death { get { return death; } set { death = value; } }

    public Vector3 mPosi;
    Vector3 movePosi
    {
        get { return mPosi; }
        // Adds the current attack offset unless the value is the enemy's own position (used to
        // hold still). It then clamps x between MoveLeftUP.x and MoveRightDown.x, and y between
        // MoveRightDown.y and MoveLeftUP.y. Example: with x bounds −5..5, a target at x 4.8 plus
        // an offset of 0.7 is stored as 5.
        set 
        {
            if (value != transform.position)
            {
                value += new Vector3(COffsetPosiX,COffsetPosiY,0);
            }
            if (value.x <= MoveLeftUP.x) { value.x = MoveLeftUP.x; }
            if (value.x >= MoveRightDown.x) { value.x = MoveRightDown.x; }

            if (value.y <= MoveRightDown.y) { value.y = MoveRightDown.y; }
            if (value.y >= MoveLeftUP.y) { value.y = MoveLeftUP.y; }
            mPosi = value;
        }
    }

    private bool isReachMovePosi = false;
    #region Enemy当前动画信息
    private Animator myEnemyAnim;//Enemy动画组件
    #endregion
    #region DamageAnimator当前动画信息
    private Animator myDamageEnemyAnim;//DamageAnimator动画组件

    [HideInInspector]
    public DamageAnimControl myDamageAnimControl;//DamageAnimControl动画事件组件

    private EnemyAttackControl myAttackControl;
    #endregion

    private bool isBoss;
    private float idleWaitTime = 0f;
    private float trackTime = 0f;
    private float attackWaitTime = 0f;
    private AttackTypeEnum atAttackType;
    /// <summary>
    /// Starts false, so the first chase heads straight at the character with zero offset and uses
    /// slot 0 until an attack has fired.
    /// </summary>
    private bool atAttackIsRelease = false;
    private int Aindex = 0;
    private bool IsPlayFall=false;
    void Start()
    {
        MyCharacterControl = GameObject.Find("CharacterControl").GetComponent<CharacterControl>();
        MoveLeftUP = MyCharacterControl.MoveLeftUP.position;
        MoveRightDown = MyCharacterControl.MoveRightDown;
        myAttackControl = GetComponent<EnemyAttackControl>();
        attackSize = GetComponent<EnemyAttackControl>().AttackSize;
        CharacterPosi = GameObject.Find("CharacterPrefabModel").GetComponent<Transform>();
        isBoss = GetComponent<EnemyProperty>().IsBoss;

        Attack = new bool[attackSize];

        // If the root has no Animator, any child with one becomes the damage Animator and any
        // grandchild with one becomes the main Animator. A later match overwrites an earlier one.
        if (GetComponent<Animator>() == null)
        {
            foreach (Transform child in transform)
            {
                if (child.GetComponent<Animator>() != null)
                {
                    myDamageEnemyAnim = child.GetComponent<Animator>();
                    myDamageAnimControl = child.GetComponent<DamageAnimControl>();
                }

                foreach (Transform child2 in child)
                {
                    if (child2.GetComponent<Animator>() != null)
                    {
                        myEnemyAnim = child2.GetComponent<Animator>();
                    }
                }
            }
        }
        else { myEnemyAnim = GetComponent<Animator>(); }

        Vector3 newMyPosi;
        newMyPosi = transform.position;
        // z is the enemy's height within the area, mapped to 0..1. With y bounds −2..2, y 0 gives
        // 0.5. InverseLerp clamps values outside the bounds.
        newMyPosi.z = Mathf.InverseLerp(MoveRightDown.y, MoveLeftUP.y, transform.position.y);
        transform.position = newMyPosi;

        AttackOffsetPosiXS = new float[attackSize];
        AttackOffsetPosiYS = new float[attackSize];

        float xMin = Random.Range(transform.position.x-1f, transform.position.x+1f);
        float yMin = Random.Range(transform.position.y-1f, transform.position.y+1f);


        movePosi = new Vector3(xMin, yMin, 0);
        for(int i=0; i<attackSize; i++)
        {
            // The stand-off x lies between half the slot's range plus 0.1 and the full range. For
            // example, a range of 1.0 gives 0.6–1.0, so the chase ends inside attack range.
            AttackOffsetPosiXS[i] = Random.Range(myAttackControl.MaxAttackDist[i] / 2f+0.1f, myAttackControl.MaxAttackDist[i]);
            AttackOffsetPosiYS[i] = Random.Range(-0.1f, 0.1f);
        }

        // The integer Random.Range gives 0–4 seconds. EnemyAIControl counts this down before the
        // AI first acts.
        myDamageEnemyAnim.SetFloat("FallTime", Random.Range(0, 5));
        myDamageEnemyAnim.SetBool("NoFall", false);
    }

    void Update()
    {
        EnemyAIControl();
        EnemyMove();
        SetAnim();
    }

    /// <summary>
    /// Sets the named bool on the damage Animator and marks Damage on the main one. Damage stays
    /// set until EnemyAIControl sees the hit reaction end.
    /// </summary>
    public void DamagePlayer(string DamageName)
    {
        myDamageEnemyAnim.SetBool(DamageName, true);
        Damage = true;
        myEnemyAnim.SetBool("Damage", Damage);
    }

    #region 设置Enemy参数
    private void EnemyAIControl()
    {
        // Until FallTime, stored in the damage Animator, reaches zero, the method returns early
        // each frame and no target or attack is chosen.
        if (!IsPlayFall)
        {
            myDamageEnemyAnim.SetFloat("FallTime", myDamageEnemyAnim.GetFloat("FallTime")-Time.deltaTime);
            if (myDamageEnemyAnim.GetFloat("FallTime") <= 0)
            {
                IsPlayFall = true;
            }
            return;
        }
        // While the enemy is hit or dead, the AI is frozen, enrage is forced on, and the attack
        // delay is re-rolled every frame. The delay only starts counting down after recovery.
        if (myDamageAnimControl.IsDamage || Death)
        {
            Damage = Death ? false : true;
            isEnrage = true;
            attackWaitTime = Random.Range(1f, 3f);
            return;
        }
        else
        {
            Damage = false;
        }
        isReachMovePosi = new Vector2(transform.position.x, transform.position.y) == new Vector2(movePosi.x, movePosi.y) ? true : false;
        if (!isReachMovePosi)
        {
            Run = true;
        }
        if (MyCharacterControl.Death) { isEnrage = false; }
        bool mybool = false;
        if (isEnrage)
        {
            if (isReachMovePosi)
            {
                if (myEnemyAnim.GetCurrentAnimatorStateInfo(0).IsName("Idle") || myEnemyAnim.GetCurrentAnimatorStateInfo(0).IsName("Run"))
                {
                    transform.eulerAngles = new Vector3(0, CharacterPosi.position.x < transform.position.x ? -90 : 90, 0);
                }
            }
            Vector3 myPosi = CharacterPosi.position;
            // When the chase timer runs out, a non-boss pauses 0.2–0.6 s and then chases for 1–2
            // s. A boss rolls zeros and never pauses.
            if (trackTime <= 0)
            {
                trackTime = isBoss ? 0f : Random.Range(1f, 2f);
                idleWaitTime = isBoss ? 0f : Random.Range(0.2f, 0.6f);
            }
            if (idleWaitTime <= 0)
            {
                trackTime -= Time.deltaTime;
            }
            idleWaitTime -= Time.deltaTime;

            // Holding its own position skips the offset in the setter, so the enemy stays put
            // during the pause.
            movePosi = idleWaitTime > 0 ? transform.position : myPosi;

            // After each attack a new slot is chosen, and its offset keeps the enemy on its
            // current side. If the character is to the right, the x offset is negative, placing
            // the enemy to the left.
            if (atAttackIsRelease)
            {
                atAttackIsRelease = false;

                Aindex = Random.Range(0, attackSize);

                COffsetPosiY = AttackOffsetPosiYS[Aindex];
                COffsetPosiX = CharacterPosi.position.x > transform.position.x ? -AttackOffsetPosiXS[Aindex] : AttackOffsetPosiXS[Aindex];
            }

            if (Vector2.Distance(new Vector2(transform.position.x, transform.position.y)
                , new Vector2(CharacterPosi.position.x, CharacterPosi.position.y)) <= myAttackControl.MaxAttackDist[Aindex])
            {
                if (attackWaitTime <= 0)
                {
                    // Slot 0 fires "Attack" and slot 2 fires "Skill2". Attack[Aindex] lasts one
                    // frame because SetAnyStateFalse clears it.
                    myAttackControl.SkillInAttackParameterSet(transform.position, Aindex == 0 ? "Attack" : ("Skill" + Aindex));
                    Attack[Aindex] = true;

                    atAttackIsRelease = true;
                }
                else
                {
                    attackWaitTime -= Time.deltaTime;
                }

                if (atAttackIsRelease)
                {
                    // Only true in the frame an attack fired. The integer ranges make a boss wait
                    // 1 s and others 1 or 2 s.
                    attackWaitTime = isBoss ? Random.Range(1, 2) : Random.Range(1, 3);
                }
            }

            if (myEnemyAnim.GetCurrentAnimatorStateInfo(0).IsName("Idle") || myEnemyAnim.GetCurrentAnimatorStateInfo(0).IsName("Run"))
            {
                transform.eulerAngles = new Vector3(0, CharacterPosi.position.x < transform.position.x ? -90 : 90, 0);
            }
        }
        else
        {
            COffsetPosiX = COffsetPosiY = 0;

            int TemLeft = 0;
            TemLeft = isOnePosi ? 3 : 1;
            // With integer arguments this is 1, and TemLeft is at least 1, so mybool is true
            // whenever it is computed.
            int TemRight = Random.Range(1, 2);

            if (isReachMovePosi)
            {
                // On the first pass the wait is 0 or 1 s, and a zero wait picks a new wander
                // point. On later passes, a finished wait at the reached point turns enrage on.
                if (isOnePosi) { idleWaitTime = Random.Range(0, 2); }
                else if (idleWaitTime <= 0)
                {
                    idleWaitTime = Random.Range(0.5f, 1);
                }
                else { idleWaitTime -= Time.deltaTime; }

                if (idleWaitTime <= 0)
                {
                    mybool = (TemRight >= 1 && TemRight <= TemLeft) ? true : false;
                    if (mybool && !isOnePosi)
                    {
                        isEnrage = true;
                    }
                    else
                    {
                        float xMin = Random.Range(transform.position.x - 1f, transform.position.x + 1f);
                        float yMin = Random.Range(transform.position.y - 1f, transform.position.y + 1f);
                        movePosi = new Vector3(xMin, yMin, 0);
                        isEnrage = false;
                    }

                }
            }
        }
        isOnePosi = false;
    }

    #endregion

    #region Enemy移动方式
    private void EnemyMove()
    {
        if (isReachMovePosi || Damage)
        {
            return;
        }

        // Speed is divided by 10, so MoveSpeed 4 moves 0.4 units per second.
        Vector2 v2Posi = Vector2.MoveTowards(new Vector2(transform.position.x, transform.position.y), new Vector2(movePosi.x, movePosi.y), MoveSpeed * Time.deltaTime / 10f);
        Vector3 newPosi = new Vector3(v2Posi.x, v2Posi.y);
        newPosi.z = Mathf.InverseLerp(MoveRightDown.y, MoveLeftUP.y, transform.position.y);

        if (myEnemyAnim.GetCurrentAnimatorStateInfo(0).IsName("Idle") || myEnemyAnim.GetCurrentAnimatorStateInfo(0).IsName("Run"))
        {
            if (!isReachMovePosi && !isEnrage)
            {
                if (newPosi.x > transform.position.x) { transform.eulerAngles = new Vector3(0, 90, 0); }
                else if (newPosi.x < transform.position.x) { transform.eulerAngles = new Vector3(0, -90, 0); }
            }
        }

        // Position only changes once the Animator is in Run, so movement waits for the Run
        // transition.
        if (myEnemyAnim.GetCurrentAnimatorStateInfo(0).IsName("Run"))
        {
            transform.position = newPosi;
        }
    }
    #endregion

    #region 设置All动画参数
    private void SetAnim()
    {
        //Enemy动画机参数
        myEnemyAnim.SetBool("Attack", Attack[0]);
        if (Attack.Length > 1)
        {
            for (int i = 1; i < Attack.Length; i++)
                myEnemyAnim.SetBool("Skill" + i.ToString(), Attack[i]);
        }
        myEnemyAnim.SetBool("Run", Run);
        myEnemyAnim.SetBool("Damage", Damage);
        myEnemyAnim.SetBool("Death", Death);

        // Clears Run and the attack flags after they were sent, so each must be set again every
        // frame. Damage and Death are not reset here.
        SetAnyStateFalse();
    }
    #endregion
    #region 设置AnyState动画参数
    private void SetAnyStateFalse()
    {
        Idle = Run = false;
        for (int i = 0; i < Attack.Length; i++)
        {
            Attack[i] = false;
        }
    }
    #endregion
}
