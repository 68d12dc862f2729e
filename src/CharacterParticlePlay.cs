/*
 * Drives a player character's combat effects from the state of its Animator, checked every frame.
 * Start finds the character's data, the attack controller and the animators, then picks a
 * weapon-dependent attack effect. Each Update first runs PlayerParticle, which fires each attack
 * or skill once per entry into its state, past a set point in the clip: it reports a hit position
 * to CharacterAttackControl, sets bools on a second animator and spawns effect prefabs.
 * SlowmotionSkill then runs a short slow-motion, camera zoom and background tint when any Skill
 * state starts. AtAnimStr and m_firstCheckskill are the shared guards, and both are reset only by
 * the Idle state.
 */
using UnityEngine;


public class CharacterParticlePlay : MonoBehaviour {


	/// <summary>
	/// Weapon-dependent normal attack effects; GetAttackParticle reads indices 0 to 4.
	/// </summary>
	public GameObject[] AttackParticleS;
	private GameObject		  AtAttackParticle;

	/// <summary>
	/// Skill effects by index, from 0 up to 14, used by the Skill blocks in PlayerParticle.
	/// </summary>
	public GameObject[] SkillParticleS;

	public CharacterProperty myProperty;
	Equip AtWeapon;
	/// <summary>
	/// Name of the last state whose hit has fired; a block fires only while the current state
	/// differs, so each hit plays once until the state name changes.
	/// </summary>
	private string AtAnimStr="Idle";

	public  Animator myCharacterAnim;
	private Animator myDamageCharacterAnim;

	public Transform CharacterModelPosi;
	private CharacterAttackControl myAttackControl;


	/// <summary>
	/// Value written to Time.timeScale while a skill's slow-motion runs.
	/// </summary>
	public float TimeScale=0.2f;
	/// <summary>
	/// Length of the slow-motion, counted in scaled time, so with the defaults 0.3 of game time at
	/// a scale of 0.2 lasts about 1.5 real seconds.
	/// </summary>
	public float m_timeSlow=0.3f;


	/// <summary>
	/// Slow-motion countdown, set from m_timeSlow and lowered by Time.deltaTime in SlowmotionSkill.
	/// </summary>
	public float atSlowSpeedTimeS;

	public bool m_isSkill;
	public UITexture m_txtBg;
	public Color m_colorskill, m_colornormal;
	bool m_isarena;
	/// <summary>
	/// Reads several objects by name or type, so those objects must exist in the scene before this
	/// runs.
	/// </summary>
	void Start () {
		if (Application.loadedLevelName == "Arena") {
			m_isarena = true;
		}
		myProperty = GameObject.Find ("_InitCharacter").GetComponent<CharacterProperty> ();
		myAttackControl = GameObject.Find ("CharacterControl").GetComponent<CharacterAttackControl> ();
		m_controll = myAttackControl.GetComponent<CharacterControl>();
		// Without an Animator on this object, a direct child of AtCharacterPrefab with an Animator
		// becomes the damage animator and a grandchild with one becomes the character animator;
		// when several match, the last one wins.
		if (GetComponent<Animator> () == null) {
			Debug.Log(GetComponent<CharacterControl>().AtCharacterPrefab.name);
			foreach(Transform ctrlse in GetComponent<CharacterControl>().AtCharacterPrefab.transform){ 

				if (ctrlse.GetComponent<Animator> () != null) {
					myDamageCharacterAnim = ctrlse.GetComponent<Animator> ();
				}
				foreach (Transform ctrl in ctrlse) {
					if (ctrl.GetComponent<Animator> () != null) {
						myCharacterAnim = ctrl.GetComponent<Animator> ();
					}	
				}
				Debug.Log ("OGGG");
			}
		} else {
			myCharacterAnim = GetComponent<Animator> ();
		}
		// Replaces any Inspector value, so every offset and local spawn below is relative to the
		// animated model.
		CharacterModelPosi=myCharacterAnim.transform;
		AtWeapon = myProperty.GetEquip (EquipTypeEnum.Weapon);
		GetAttackParticle();
		// Overwrites the Inspector's m_skillPos with the one held by CharacterAutoReClothes.
		m_skillPos = FindObjectOfType<CharacterAutoReClothes> ().m_skillPos;
	}
	void FadeEnemyskill(){
		if(myAttackControl.EnemyList.Count>0){
			foreach (GameObject e in myAttackControl.EnemyList) {
			}
		}
	}
	/// <summary>
	/// Runs after PlayerParticle each frame, so a skill state seen this frame starts its countdown
	/// here, and the slow-down takes effect on the next frame.
	/// </summary>
	public void SlowmotionSkill(){
		if(atSlowSpeedTimeS>0f)
		{
		   Time.timeScale=TimeScale;
		   // Time.deltaTime is already scaled, so the countdown itself runs slower while time is
		   // slowed.
		   atSlowSpeedTimeS-=Time.deltaTime;
		   m_txtBg.color = m_colorskill;
			m_cameraCharacter.orthographicSize = 0.86f;
			m_cameraeffect.orthographicSize = 0.86f;
		}
		// Undoes the slow-motion once the countdown drops below zero; m_isSkill keeps this from
		// resetting timeScale every frame. At exactly zero neither branch runs.
		if (atSlowSpeedTimeS < 0) {
			
			if (m_isSkill) { 
				m_txtBg.color = m_colornormal;
				Time.timeScale = 1;

				m_isSkill = false;
				m_cameraCharacter.orthographicSize = 1f;
				m_cameraeffect.orthographicSize = 1f;
			}
		}
		// m_firstCheckskill lets one skill start the slow-motion only once; it is cleared only
		// when the Idle state is reached, so two skills chained without Idle get a single
		// slow-down.
		if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).IsName ("Skill1")&&!m_firstCheckskill) {
			atSlowSpeedTimeS = m_timeSlow;
			m_isSkill = true;
			m_firstCheckskill = true;
		}
		if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).IsName ("Skill2")&&!m_firstCheckskill) {
			atSlowSpeedTimeS = m_timeSlow;
			m_isSkill = true;
			m_firstCheckskill = true;
		}
		if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).IsName ("Skill3")&&!m_firstCheckskill) {
			atSlowSpeedTimeS = m_timeSlow;
			m_isSkill = true;
			m_firstCheckskill = true;
		}
		if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).IsName ("Skill4")&&!m_firstCheckskill) {
			atSlowSpeedTimeS = m_timeSlow;
			m_isSkill = true;
			m_firstCheckskill = true;
		}
		if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).IsName ("Skill5")&&!m_firstCheckskill) {
			atSlowSpeedTimeS = m_timeSlow;
			m_isSkill = true;
			m_firstCheckskill = true;
		}
		if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).IsName ("Skill6")&&!m_firstCheckskill) {
			atSlowSpeedTimeS = m_timeSlow;
			m_isSkill = true;
			m_firstCheckskill = true;
		}

		if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).IsName ("Skill7")&&!m_firstCheckskill) {
			atSlowSpeedTimeS = m_timeSlow;
			m_isSkill =true;
			m_firstCheckskill = true;
		}
	}


	void Update () {
		PlayerParticle();
		SlowmotionSkill ();
	}
	/// <summary>
	/// Set when Attack3's hit fires; in the Arena it waits for the end-of-clip check below.
	/// </summary>
	bool check;
	bool m_firstCheckskill;
	CharacterControl m_controll;
	/// <summary>
	/// Each block tests the current state of layer 0 against AtAnimStr and a normalizedTime
	/// threshold, so a hit lands once, partway into its clip. The x offset takes the sign of the
	/// model's rotation quaternion y, putting the hit point in front of the way the model faces: at
	/// a rotation y of -0.7 Attack1 reports position.x - 0.4.
	/// </summary>
	void PlayerParticle(){
		// Idle clears both guards, which lets the same attack or skill fire again and let skills
		// slow time again.
		if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).IsName ("Idle")) {
			AtAnimStr = "Idle";
			m_firstCheckskill = false;
		}

		
		// Attack1 fires on the first frame of its state, while Attack2 and Attack3 wait until 30%
		// of the clip has played.
		if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).IsName ("Attack1")&&AtAnimStr!="Attack1") {
			Vector3 Posi=CharacterModelPosi.position+new Vector3((CharacterModelPosi.rotation.y<0)?-0.4f:0.4f,0,0);
			myAttackControl.SkillInAttackParameterSet(Posi,"Attack1");
			myDamageCharacterAnim.SetBool("Attack1",true);
			AtAnimStr="Attack1";
		}
		if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).IsName ("Attack2")&&AtAnimStr!="Attack2") {
			if(myCharacterAnim.GetCurrentAnimatorStateInfo (0).normalizedTime>=0.3f){
				Vector3 Posi=CharacterModelPosi.position+new Vector3((CharacterModelPosi.rotation.y <0)?-0.4f:0.4f,0,0);
				myAttackControl.SkillInAttackParameterSet(Posi,"Attack2");
				myDamageCharacterAnim.SetBool("Attack2",true);
				AtAnimStr="Attack2";
			}
		}
		if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).IsName ("Attack3")&&AtAnimStr!="Attack3") {
			if(myCharacterAnim.GetCurrentAnimatorStateInfo (0).normalizedTime>=0.3f){
				check = true;
				Vector3 Posi=CharacterModelPosi.position+new Vector3((CharacterModelPosi.rotation.y <0)?-0.5f:0.5f,0,0);
				myAttackControl.SkillInAttackParameterSet(Posi,"Attack3");
				myDamageCharacterAnim.SetBool("Attack3",true);
				AtAnimStr="Attack3";
			}
		}
		// Only in the Arena scene: once the state's normalizedTime reaches the value of its
		// length, clears the flag on CharacterControl so that another attack input is accepted.
		if (m_isarena&&check) {
			if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).normalizedTime>= myCharacterAnim.GetCurrentAnimatorStateInfo (0).length) {
				Debug.Log ("Attck 3333");
				check = false;
				m_controll.m_fistClickAtk = false;
			}
		}
		// AtAnimStr is set only inside InstantiateCharacterParticle here, so RunSkill's
		// once-per-state guard depends on that call.
		if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).IsName ("RunSkill")&&AtAnimStr!="RunSkill") {
			if(myCharacterAnim.GetCurrentAnimatorStateInfo (0).normalizedTime>=0.5f){
				Vector3 Posi=CharacterModelPosi.position+new Vector3((CharacterModelPosi.rotation.y <0)?-0.6f:0.6f,0,0);
				myAttackControl.SkillInAttackParameterSet(Posi,"RunSkill");
				myDamageCharacterAnim.SetBool("Attack3",true);
				InstantiateCharacterParticle ("RunSkill", AtAttackParticle, new Vector3 (0, 0.8f, 3f), new Vector3 (0, 0, 90), new Vector3 (1, 2f, 2f));
			}
		}
	
		if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).IsName ("Skill1")&&AtAnimStr!="Skill1") {
			if(myCharacterAnim.GetCurrentAnimatorStateInfo (0).normalizedTime>=0.5f){
				Vector3 Posi=CharacterModelPosi.position+new Vector3((CharacterModelPosi.rotation.y <0)?-0.5f:0.5f,0,0);
				myAttackControl.SkillInAttackParameterSet(Posi,"Skill1");
				// Skill effects made with InstantiateCharacterParticleSkill appear at the world
				// position of m_skillPos, not at an offset from the model.
				InstantiateCharacterParticleSkill ("Skill1", SkillParticleS[0], m_skillPos.position, new Vector3 (0, 0, -30), new Vector3 (0.8f, 1f, 1f));
				Debug.Log ("22");

			}
		}
		if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).IsName ("Skill2")&&AtAnimStr!="Skill2") {
			if(myCharacterAnim.GetCurrentAnimatorStateInfo (0).normalizedTime>=0.4f){
				Vector3 Posi=CharacterModelPosi.position+new Vector3((CharacterModelPosi.rotation.y <0)?-0.25f:0.25f,0,0);
				myAttackControl.SkillInAttackParameterSet(Posi,"Skill2");
				Debug.Log ("shill2");
				InstantiateCharacterParticleSkill("Skill2",SkillParticleS[1],m_skillPos.position,new Vector3(0,10,00 ),new Vector3(0.1f,0.1f,0.1f));
				InstantiateCharacterParticleSkill("Skill2",SkillParticleS[2],m_skillPos.position,new Vector3(0,0,0),new Vector3(3,3,3));

			}
		}
		if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).IsName ("Skill3")&&AtAnimStr!="Skill3") {
			if(myCharacterAnim.GetCurrentAnimatorStateInfo (0).normalizedTime>=0.5f){
				Vector3 Posi=CharacterModelPosi.position+new Vector3((CharacterModelPosi.rotation.y <0)?-0.5f:0.5f,0,0);
				myAttackControl.SkillInAttackParameterSet(Posi,"Skill3");
				myDamageCharacterAnim.SetBool("Damage1",true);
				Debug.Log ("3");
				InstantiateCharacterParticleSkill("Skill3",SkillParticleS[3],m_skillPos.position,new Vector3(0,0,-30),new Vector3(1,1,1));
			}
		}
		if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).IsName ("Skill4")&&AtAnimStr!="Skill4") {
			if(myCharacterAnim.GetCurrentAnimatorStateInfo (0).normalizedTime>=0.2f){
				Vector3 Posi=CharacterModelPosi.position;
				myAttackControl.SkillInAttackParameterSet(Posi,"Skill4");
				// Skill4 reports the model's own position with no forward offset and spawns its
				// effect 0.6 above the model.
				InstantiateCharacterParticle("Skill4",SkillParticleS[4],new Vector3(0,0.6f,0),new Vector3(0,0,-30),new Vector3(1,1,1));
			}
		}
		// Skill5 has two blocks with the same guard, split by character type. For the Man types
		// the first block spawns an effect and sets AtAnimStr, so the second block's guard then
		// fails. For other types the first block spawns nothing and AtAnimStr is unchanged, so the
		// test repeats each frame.
		if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).IsName ("Skill5")&&AtAnimStr!="Skill5") {
			if(myCharacterAnim.GetCurrentAnimatorStateInfo (0).normalizedTime>=0.4f){
				if(myProperty.CharacterType==AtCharacterTypeEnum.MJK_Man||myProperty.CharacterType==AtCharacterTypeEnum.SJS_Man){
				Vector3 Posi=CharacterModelPosi.position+new Vector3((CharacterModelPosi.rotation.y <0)?-0.45f:0.45f,0,0);
				myAttackControl.SkillInAttackParameterSet(Posi,"Skill5");
				Debug.Log ("5");
				InstantiateCharacterParticleSkill("Skill5",SkillParticleS[5],m_skillPos.position,new Vector3(0,0,90 ),new Vector3(1,1,1));
				InstantiateCharacterParticleSkill("Skill5",SkillParticleS[6],m_skillPos.position,new Vector3(0,0,-30),new Vector3(4,4,4));}
				}
		}
		if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).IsName ("Skill5")&&AtAnimStr!="Skill5") {
			if(myCharacterAnim.GetCurrentAnimatorStateInfo (0).normalizedTime>=0.4f){
				if(myProperty.CharacterType==AtCharacterTypeEnum.MJK_Woman||myProperty.CharacterType==AtCharacterTypeEnum.SJS_Woman){
				Vector3 Posi=CharacterModelPosi.position+new Vector3((CharacterModelPosi.rotation.y <0)?-0.45f:0.45f,0,0);
				myAttackControl.SkillInAttackParameterSet(Posi,"Skill5");
				Debug.Log ("52");
				// The MJK_Woman effect sits 0.9 ahead of the model, the SJS_Woman one 1.2 ahead.
				Vector3 height = (myProperty.CharacterType==AtCharacterTypeEnum.MJK_Woman) ? new Vector3 (0, 1.1f, 0.9f) : new Vector3 (0, 1.1f, 1.2f);
				InstantiateCharacterParticle("Skill5",SkillParticleS[7],height,new Vector3(0,0,90 ),new Vector3(1,1,1));
				InstantiateCharacterParticle("Skill5",SkillParticleS[8],new Vector3(0,0,2.5f),new Vector3(0,0,-30),new Vector3(4,4,4));}
			}
		}
		// Skill6 uses the same split by character type as Skill5: the SJS types get an effect at
		// m_skillPos, the MJK types get one placed relative to the model.
		if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).IsName ("Skill6")&&AtAnimStr!="Skill6") {
			if(myCharacterAnim.GetCurrentAnimatorStateInfo (0).normalizedTime>=0.4f){
				if(myProperty.CharacterType==AtCharacterTypeEnum.SJS_Man||myProperty.CharacterType==AtCharacterTypeEnum.SJS_Woman){
				Vector3 Posi=CharacterModelPosi.position+new Vector3((CharacterModelPosi.rotation.y <0)?-0.75f:0.75f,0,0);
				myAttackControl.SkillInAttackParameterSet(Posi,"Skill6");
				Debug.Log ("6");
					InstantiateCharacterParticleSkill("Skill6",SkillParticleS[9],m_skillPos.position,new Vector3(0,0,-30),new Vector3(1,1,1));
				}
			}
		}
		if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).IsName ("Skill6")&&AtAnimStr!="Skill6") {
			if(myCharacterAnim.GetCurrentAnimatorStateInfo (0).normalizedTime>=0.4f){
				if(myProperty.CharacterType==AtCharacterTypeEnum.MJK_Man||myProperty.CharacterType==AtCharacterTypeEnum.MJK_Woman){
				Vector3 Posi=CharacterModelPosi.position+new Vector3((CharacterModelPosi.rotation.y <0)?-0.75f:0.75f,0,0);
				myAttackControl.SkillInAttackParameterSet(Posi,"Skill6");
				Debug.Log ("62");
				InstantiateCharacterParticle("Skill6",SkillParticleS[10],new Vector3(0,1.1f,0.8f),new Vector3(0,0,-30),new Vector3(1,1,1));}
			}
		}
		// Skill7 has two hits. At 10% of the clip it reports "Skill7", spawns two effects and arms
		// isPlayerSkill7B. At 30% the next block reports "Skill7B" 0.7 ahead and disarms the flag,
		// so the second hit also fires once.
		if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).IsName ("Skill7")&&AtAnimStr!="Skill7") {
			if(myCharacterAnim.GetCurrentAnimatorStateInfo (0).normalizedTime>=0.1f){
				Vector3 Posi=CharacterModelPosi.position;
				myAttackControl.SkillInAttackParameterSet(Posi,"Skill7");
				Debug.Log ("7");
				isPlayerSkill7B = true;
				InstantiateCharacterParticle("Skill7",SkillParticleS[11],new Vector3(0,0,0),new Vector3(0,0,-30),new Vector3(0.5f,0.5f,0.5f));
				InstantiateCharacterParticle("Skill7",SkillParticleS[12],new Vector3(0,0,0),new Vector3(0,0,-30),new Vector3(0.5f,0.5f,0.5f));
			}
		}
		if (myCharacterAnim.GetCurrentAnimatorStateInfo (0).IsName ("Skill7")&&isPlayerSkill7B) {
			if(myCharacterAnim.GetCurrentAnimatorStateInfo (0).normalizedTime>=0.3f){
				Vector3 Posi=CharacterModelPosi.position+new Vector3((CharacterModelPosi.rotation.y <0)?-0.7f:0.7f,0,0);
				myAttackControl.SkillInAttackParameterSet(Posi,"Skill7B");
				Debug.Log ("14");
				isPlayerSkill7B = false;
				InstantiateCharacterParticle("Skill7",SkillParticleS[14],new Vector3(0,0,0),new Vector3(0,-90,0),new Vector3(1.5f,1.5f,1.5f));
			}
		}

	}
	/// <summary>
	/// Spawns at the origin, then parents the effect to the model so Posi, rotary and scale are
	/// local to it. Unparenting keeps the resulting world transform, so the effect does not follow
	/// the model afterwards. It also records myAtAnimstr as the fired state.
	/// </summary>
	void InstantiateCharacterParticle(string myAtAnimstr,GameObject particle,Vector3 Posi,Vector3 rotary,Vector3 scale){
		GameObject Item = Instantiate (particle, Vector3.zero, Quaternion.identity) as GameObject;
		Item.transform.parent=CharacterModelPosi;
		Item.transform.localPosition=Posi;
		Item.transform.localEulerAngles= rotary;
		Item.transform.localScale= scale;
		AtAnimStr=myAtAnimstr;
		Item.transform.parent=null;
	}
	void InstantiateCharacterParticleSkill(string myAtAnimstr,GameObject particle,Vector3 Posi,Vector3 rotary,Vector3 scale){
		// Here Posi is a world position given to Instantiate; parenting only makes rotary and
		// scale local to the model before the effect is detached.
		GameObject Item = Instantiate (particle, Posi, Quaternion.identity) as GameObject;
		Item.transform.parent=CharacterModelPosi;
		Item.transform.localEulerAngles= rotary;
		Item.transform.localScale= scale;
		AtAnimStr=myAtAnimstr;
		Item.transform.parent=null;
	}
	/// <summary>
	/// Depends on AtWeapon, set in Start. No weapon (EquipID 0) or White or Blue quality gives
	/// index 0. Purple or Orange give 3 or 4 for MJK types, and 1 or 2 for SJS types. If no branch
	/// matches, AtAttackParticle keeps its previous value, null at start.
	/// </summary>
	void GetAttackParticle(){
		if(AtWeapon.EquipID==0){
			AtAttackParticle=AttackParticleS[0];
		}else if(AtWeapon.EquipQuality==EquipQualityEnum.White||AtWeapon.EquipQuality==EquipQualityEnum.Blue){
			AtAttackParticle=AttackParticleS[0];
		}else if(myProperty.CharacterType==AtCharacterTypeEnum.MJK_Man||myProperty.CharacterType==AtCharacterTypeEnum.MJK_Woman){
			if(AtWeapon.EquipQuality==EquipQualityEnum.PurPle){
				AtAttackParticle=AttackParticleS[3];
			}
			if(AtWeapon.EquipQuality==EquipQualityEnum.Orange){
				AtAttackParticle=AttackParticleS[4];
			}
		}else if(myProperty.CharacterType==AtCharacterTypeEnum.SJS_Man||myProperty.CharacterType==AtCharacterTypeEnum.SJS_Woman){
			if(AtWeapon.EquipQuality==EquipQualityEnum.PurPle){
				AtAttackParticle=AttackParticleS[1];
			}
			if(AtWeapon.EquipQuality==EquipQualityEnum.Orange){
				AtAttackParticle=AttackParticleS[2];
			}
		}
	}
	/// <summary>
	/// Armed by Skill7's first hit and cleared by its second.
	/// </summary>
	bool isPlayerSkill7B;
	/// <summary>
	/// Both cameras are zoomed to an orthographic size of 0.86 during the slow-motion and set back
	/// to 1 afterwards.
	/// </summary>
	public Camera m_cameraCharacter;
	public Camera m_cameraeffect;
	public Transform m_skillPos;
	public Vector3 m_posEffec;
}
