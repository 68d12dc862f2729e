/*
 * Checks each frame whether the player stands on an enemy attack point and, on contact, destroys
 * the attack object and deals one hit. Damage is the enemy's ATK less a third of the player's FYL
 * stat, scaled by hurtPercent. numerationTwicReduceHP then rolls the outcome and returns the
 * amount, label and colour shown over the player.
 */
using UnityEngine;

public class EnemyMoveAttack : MonoBehaviour {

	public Transform MovePosi;

	[HideInInspector]
	public float AttackOriginY;
	[HideInInspector]
	public EnemyProperty myEnemyProperty;


	public float hurtPercent = 1.0f;
	
	private Transform AtCharacterPosi;
	private CharacterControl myControl;
	// Use this for initialization
	void Start () {
		AtCharacterPosi = GameObject.Find ("CharacterControl").GetComponent <CharacterControl>().AtCharacterPrefab.transform;
		if (GameObject.Find ("CharacterControl") != null) {
			myControl = GameObject.Find ("CharacterControl").GetComponent<CharacterControl> ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Contact needs x within 0.1 of MovePosi and y within 0.15 of AttackOriginY.
		if (Mathf.Abs(AtCharacterPosi.position.x - MovePosi.position.x) <= 0.1f) {
			if(Mathf.Abs(AtCharacterPosi.position.y - AttackOriginY) <= 0.15f) {

				myControl.DamagePlayer(string.Empty);
				// Destroy is deferred to the end of the frame, so the lines below still run.
				Destroy(gameObject,0);
				myControl.Damage = false;

				
				// ATK 100 and FYL 60 give 100 - 20 = 80, then 40 when hurtPercent is 0.5.
				int AtDamageValue = (int)(myEnemyProperty.ATK - (myControl.myC_property.C_property.GetSecondPropertyValue(SecondPropertyEnum.FYL) / 3f));
				AtDamageValue = (int)(AtDamageValue * hurtPercent);
				
				// With BJ and MZ at 0 the critical and hit branches need a roll of exactly 0, so
				// hits are in practice dodged or plain.
				float BJ = 0.0f;
				float MZ = 0.0f;
				float HB = myControl.myC_property.C_property.GetSecondPropertyValue (SecondPropertyEnum.HB);

				ReduceHPStruct AttackHP = new ReduceHPStruct();
				AttackHP = numerationTwicReduceHP (AtDamageValue, BJ, MZ, HB);
				
				myControl.ReduceHP (AttackHP.reduceHP);
				myControl.myC_hdTextControl.InstanceText (AttackHP.effectName + ((AttackHP.reduceHP == 0) ? string.Empty : "-" + AttackHP.reduceHP.ToString ()), AttackHP.color);
			}
		}
	}
	
	struct ReduceHPStruct
	{
		public int reduceHP;
		public string effectName;
		public Color color;
		public ReduceHPStruct(int re,string eff,Color col){
			reduceHP = re;
			effectName = eff;
			color = col;
		}
	}

	/// <summary>
	/// Tests in a fixed order: critical (chance BJ*0.5, damage doubled), dodge (chance HB*0.7,
	/// damage 0), hit (chance MZ, damage times 1.2, truncated), else plain red damage with no
	/// label. HB 0.2 gives a 14% dodge.
	/// </summary>
	ReduceHPStruct numerationTwicReduceHP(int baseReduceHP,float BJ,float MZ,float EnemyHB)
	{
		// A nonpositive base becomes a random 0 to 4, since the int maximum is excluded.
		if (baseReduceHP <= 0) {
			baseReduceHP = UnityEngine.Random.Range (0, 5);
		}
		
		ReduceHPStruct myReduceHp = new ReduceHPStruct();
		
		
		float TwoRate = UnityEngine.Random.Range (0.0f, 1.0f);
		if (TwoRate <= BJ * 0.5f) {
			myReduceHp.reduceHP = baseReduceHP * 2;
			myReduceHp.effectName = "Critical";
			myReduceHp.color = new Color(1.0f,1.0f,0.0f);
			return myReduceHp;
		}
		
		float ThreeRate = UnityEngine.Random.Range(0.0f,1.0f);
		if(ThreeRate <= EnemyHB * 0.7f)
		{
			myReduceHp.reduceHP = 0;
			myReduceHp.color = Color.white;
			myReduceHp.effectName = "Dodge";
			return myReduceHp;
		}
		
		float FourRate = UnityEngine.Random.Range(0.0f,1.0f);
		if(FourRate <= MZ)
		{
			myReduceHp.reduceHP = (int)(baseReduceHP * 1.2f);
			myReduceHp.color = new Color(1.0f,0.4f,0.0f);
			myReduceHp.effectName = "Hit";
			return myReduceHp;
		}
		
		
		
		myReduceHp.reduceHP = baseReduceHP;
		myReduceHp.color = Color.red;
		
		return myReduceHp;
	}
}
