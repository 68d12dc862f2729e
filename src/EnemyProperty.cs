/*
 * Holds an enemy's stats and current HP. InitProperty, called right after spawning, derives the
 * stats from level, type multipliers and screen rank. Start, which Unity runs later, links the HP
 * text and boss bar. ReduceHp applies damage and refreshes both bars.
 */
using UnityEngine;

public class EnemyProperty : MonoBehaviour {

	public int level;
	public int maxHp;
	private int curHp;
	public int atk;
	public int def;
	private int exp;

	private bool isBoss;
	private ScreenRankEnum enemyRank;

	[HideInInspector]
	public HPTextControl hptextC;
	[HideInInspector]
	public BossHPBarControl bosshpTextC;

	/// <summary>
	/// Indexed by (int)ScreenRankEnum, so ranks must map to 0 through 3.
	/// </summary>
	private float[] RankHPMultiply = new float[]{1.0f,1.2f,1.5f,2.0f};
	private float[] RankATKMultiply = new float[] {1.0f, 1.05f, 1.1f,1.2f};
	private float[] RankDEFMultiply = new float[] {1.0f,1.08f,1.15f,1.3f};
	private float[] RankEXPMultiply = new float[] {1.0f,1.3f,2.0f,2.5f};

	// Use this for initialization
	void Start () {
		bosshpTextC = GameObject.Find ("BossHPUI").GetComponent<BossHPBarControl> ();
		foreach (Transform chil in transform) {
			if(chil.GetComponent<HPTextControl>() != null)
			{
				hptextC = chil.GetComponent<HPTextControl>();

				hptextC.nameColor = (transform.localScale.x != 1.0f) ? Color.green : Color.white;
			}
		}

		if (isBoss) {
			bosshpTextC.InitBoosBar(curHp,maxHp,this.transform.name,level);
		}
	}

	public int Level
	{
		get{ return level;}
	}
	public int MaxHp
	{
		get { return maxHp;}
	}
	public int ATK
	{
		get { return atk;}
	}
	public int DEF
	{
		get{ return def;}
	}
	public int Exp
	{
		get{ return exp;}
	}

	public bool IsBoss
	{
		get{ return isBoss; }
		set{ isBoss = value;}
	}

	public ScreenRankEnum EnemyRank
	{
		get{ return enemyRank;}
		set{ enemyRank = value;}
	}
	
	public void InitProperty(int mylevel,float HPMultiply,float ATKMultiply,float DEFMultiply,bool isboss,ScreenRankEnum myRank)
	{
		// A type whose own ATK or DEF multiplier exceeds 1 loses that stat's rank bonus; the
		// tables are per instance, so only this enemy changes.
		if(ATKMultiply > 1.0f)
		{
			RankATKMultiply[(int)myRank] = 1.0f;
		}
		if(DEFMultiply > 1.0f)
		{
			RankDEFMultiply[(int)myRank] = 1.0f;
		}

		enemyRank = myRank;

		level = mylevel;

		// Level 10 with multipliers 1 at rank 0: HP 250 + 1500 - 100 = 1650, ATK 200, DEF 110, EXP
		// 40, or 440 for a boss.
		maxHp = (int)((level * level * 2.5f + level * 150 - 100) * HPMultiply * RankHPMultiply[(int)myRank]);
		curHp = maxHp;
		atk = (int)(level * 20 * ATKMultiply * RankATKMultiply[(int)myRank]);
		def = (int)((level * level + level) * DEFMultiply * RankDEFMultiply[(int)myRank]);
		exp = (int)(((isboss) ? ((float)level * (float)level * 0.2 + 20) * 11 : (float)level * (float)level * 0.2f + 20) * RankEXPMultiply[(int)myRank]);
		isBoss = isboss;

		GetComponent<EnemyAI>().IsEnrage = isboss;
	}
	
	public void ReduceHp(int value)
	{
		// Negative damage counts as positive, and 0 becomes a random 0 to 9, which can still be 0.
		value = Mathf.Abs (value);
		if (value <= 0) {
			value = Random.Range(0,10);
		}
		curHp -= value;

		// HP is floored at 0 after Death is called.
		if(curHp <= 0)
		{
			GetComponent<EnemyAttackControl>().Death();
			curHp = 0;
		}
		hptextC.UpdateBar (curHp, MaxHp);

		if (IsBoss) {
			bosshpTextC.UpdateBossBar(curHp,maxHp);
		}
	}
}
