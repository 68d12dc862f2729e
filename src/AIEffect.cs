/*
 * Polls the character's Animator every frame and, on entering each of three attack states, spawns
 * that attack's particle effect once and hands the hit position to AIAttackcontroll. AtAnimStr
 * remembers the last attack whose effect was spawned, so one state plays its effect only once
 * until Idle resets it. Attack1 fires as soon as its state is current, while Attack2 and Attack3
 * wait until 30% of the clip has played. After Attack3 a flag waits for the clip to finish and
 * then clears the controller's first-click attack flag.
 */
using UnityEngine;
/// <summary>
/// AI effect controll.
/// </summary>
public class AIEffect : MonoBehaviour {

	public GameObject[] AttackParticleS;
	public GameObject AtAttackParticle;
	public GameObject[] SkillParticleS;

	public AIProperty myProperty;
	Equip AtWeapon;
	public Animator myCharacterAnim;
	public Animator myDamageCharacterAnim;

	public Transform CharacterModelPosi;
	public AIAttackcontroll myAttackControl;
	bool isPlayerSkill7B;
	public Transform m_skillPos;
	AIcontroller m_Aicontroll;

	/// <summary>
	/// Name of the last state handled; only InstantiateCharacterParticle and the Idle check change
	/// it.
	/// </summary>
	string AtAnimStr = "Idle";
	void Start () 
	{
		myProperty = GetComponent<AIProperty> ();
		myAttackControl = GetComponent<AIAttackcontroll> ();
		m_Aicontroll = GetComponent<AIcontroller>();
		CharacterModelPosi = myCharacterAnim.transform;
		// The skill anchor is taken from the scene's CharacterAutoReClothes object, so one must
		// exist when Start runs.
		m_skillPos = FindObjectOfType<CharacterAutoReClothes>().m_skillPos;
	}

	void Update () 
	{
		PlayerParticle ();
	}
	//Particle in Anim Clip
	bool check = false;
	void PlayerParticle()
	{
		if(myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
		{
			AtAnimStr = "Idle";
		}
		if(myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack1") && AtAnimStr != "Attack1")
		{	
			// The sign of the rotation quaternion's y component picks the facing side, putting the
			// hit point 0.4 units to the left or right of the model.
			Vector3 pst = CharacterModelPosi.position + new Vector3(CharacterModelPosi.rotation.y <0?-0.4f:0.4f,0,0);
			myAttackControl.SkillInAttackParameterSet(pst,"Attack1");
			InstantiateCharacterParticle("Attack1",AtAttackParticle,new Vector3(-0.2f,1,2.2f),new Vector3(0,15,40),new Vector3(2,2,2));
		}
		if(myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack2") && AtAnimStr != "Attack2")
		{	
			if(myCharacterAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.3f)
			{
				Vector3 pst = CharacterModelPosi.position + new Vector3(CharacterModelPosi.rotation.y <0?-0.4f:0.4f,0,0);

				myAttackControl.SkillInAttackParameterSet(pst,"Attack2");

				InstantiateCharacterParticle("Attack2",AtAttackParticle,new Vector3(0,1,2.5f),new Vector3(0,7.5f,15),new Vector3(2,2,2));
			}
		}
		if(myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack3") && AtAnimStr != "Attack3")
		{	
			if(myCharacterAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.3f)
			{
				Debug.Log (myCharacterAnim.GetCurrentAnimatorStateInfo(0).length+"Lent");
				check = true;
				Vector3 pst = CharacterModelPosi.position + new Vector3(CharacterModelPosi.rotation.y <0?-0.5f:0.5f,0,0);

				myAttackControl.SkillInAttackParameterSet(pst,"Attack3");
				InstantiateCharacterParticle("Attack3",AtAttackParticle,new Vector3(0,1,2.8f),new Vector3(0,0,90),new Vector3(1.2f,2,2));
			}
		}
		if(check)
		{
			// normalizedTime is compared with the clip length in seconds; once it reaches it,
			// m_fistClickAtk is cleared on AIcontroller.
			if(myCharacterAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= myCharacterAnim.GetCurrentAnimatorStateInfo(0).length)
			{
				Debug.Log("Attck 3");
				check = false;
				m_Aicontroll.m_fistClickAtk = false;
			}
		}

	}
	bool AnimatorIsPlaying()
	{
		return myCharacterAnim.GetCurrentAnimatorStateInfo(0).length == myCharacterAnim.GetCurrentAnimatorStateInfo(0).normalizedTime;
	}

	/// <summary>
	/// Parenting to the model first makes Posi, rotary and scale relative to the character;
	/// unparenting afterwards leaves the effect in the world so it does not follow the character's
	/// later movement.
	/// </summary>
	void InstantiateCharacterParticle(string myAtAnimstr, GameObject particle, Vector3 Posi, Vector3 rotary,Vector3 scale)
	{
		GameObject obj = Instantiate(particle,Vector3.zero,Quaternion.identity) as GameObject;
		obj.transform.parent = CharacterModelPosi;
		obj.transform.localPosition = Posi;
		obj.transform.localEulerAngles = rotary;
		obj.transform.localScale = scale;
		AtAnimStr = myAtAnimstr;
		obj.transform.parent = null;
	}
	/// <summary>
	/// Unlike the method above, Posi here is a world position; only rotation and scale are applied
	/// relative to the model.
	/// </summary>
	void InstantiateCharacterParticleSkill(string myAtAnimstr, GameObject particle, Vector3 Posi, Vector3 rotary,Vector3 scale)
	{
		GameObject obj = Instantiate(particle,Posi,Quaternion.identity) as GameObject;
		obj.transform.parent = CharacterModelPosi;
		obj.transform.localEulerAngles = rotary;
		obj.transform.localScale = scale;
		AtAnimStr = myAtAnimstr;
		obj.transform.parent = null;
	}
}
