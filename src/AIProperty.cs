/*
 * Holds the combat stats and current HP of the arena opponent, copied in Start from
 * ManageSaveData.m_dataPlayerFight. ReduceHp applies damage, updates the scene's AIUIHealth bar
 * and calls AIcontroller.PlayerDeath when HP reaches zero.
 */
using UnityEngine;

public class AIProperty : MonoBehaviour 
{
	public int maxHp;
	public int curHp;
	public int atk;
	public int def;
	int exp;
	
	public float CritDamge;
	public float Evansion;
	public float Hit;
	public float AtkSpeed;
	public float RegenHP;
	public float RegenMP;
	
	public AIUIHealth myC_hdTextControl;
	public HPTextControl hptextC;

	void Start()
	{
		// The opponent gets 10000 extra HP over its saved value, e.g. a saved 500 becomes 10500.
		maxHp = ManageSaveData.m_dataPlayerFight.maxHp+10000;
		atk = ManageSaveData.m_dataPlayerFight.Atk;
		def = ManageSaveData.m_dataPlayerFight.def;
		CritDamge = ManageSaveData.m_dataPlayerFight.CritDamage;
		Evansion = ManageSaveData.m_dataPlayerFight.Evansion;
		Hit = ManageSaveData.m_dataPlayerFight.hit;
		AtkSpeed = ManageSaveData.m_dataPlayerFight.AtkSpeed;
		Debug.Log(ManageSaveData.m_dataPlayerFight.lv+"Level");
		
		curHp = maxHp;
		myC_hdTextControl = FindObjectOfType<AIUIHealth>();
	}
	public int MaxHp {
		get{
			return maxHp;
		}
	}
	public int ATK {
		get{
			return atk;
		}
	}
	public int DEF {
		get{
			return def;
		}
	}
	public int Exp {
		get{
			return exp;
		}
	}

	public void ReduceHp(int value)
	{
		// Damage is taken as its absolute value; a zero hit becomes a random 0 to 9, since int
		// Random.Range excludes the upper bound.
		value = Mathf.Abs(value);
		if(value <= 0)
		{
			value = UnityEngine.Random.Range(0,10);
		}
		curHp -= value;
		// HP is clamped to zero before the bar update so the bar never shows a negative value.
		if(curHp<0)
		{
			curHp =0;
		}
		myC_hdTextControl.UpdateHPBar(curHp,maxHp);
		if(curHp <= 0)
		{
			GetComponent<AIcontroller>().PlayerDeath();
			curHp = 0;
		}
	}
}
