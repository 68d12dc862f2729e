/*
 * Each frame counts down a slow-motion timer that plays the Animator at a tenth of normal speed.
 * It tracks layer 0 leaving and then re-entering the "Origin" state. On that return it moves the
 * parent transform to this object's world position, clamped to a rectangle from a CharacterControl
 * found by name at start. It then resets any Damage, EmptyDamage or Attack bool whose same-named
 * state is playing.
 */
using UnityEngine;

public class DamageAnimControl: MonoBehaviour
{
	
	private Animator myDamageAnim;
	/// <summary>
	/// Seconds of slowed playback left; written by other code and counted down to zero here.
	/// </summary>
	[HideInInspector]public float DamageWaitTime;
			 
	private Transform DamageTransformParent;
	[HideInInspector]public bool IsDamage=false;
	/// <summary>
	/// Latches true on the first frame in "Origin"; from then on any other state sets IsDamage,
	/// which marks a pending parent move.
	/// </summary>
	private bool isFall=false;
	
	[HideInInspector]public CharacterControl myControl;
		
	void Start(){

		if(GameObject.Find("CharacterControl")!=null)
		{
			myControl=GameObject.Find("CharacterControl").GetComponent<CharacterControl>();
		}
		myDamageAnim=GetComponent<Animator>();
		DamageTransformParent=transform.parent;
	}
	
	void Update(){
		
		AnimMoveControl();
	}
	
	void AnimMoveControl(){
		
		DamageWaitTime=DamageWaitTime>0?DamageWaitTime-Time.deltaTime:0;
		
		// For example, 0.5 s remaining plays only 0.05 s of animation before normal speed resumes.
		myDamageAnim.speed=DamageWaitTime>0?0.1f:1f;
		
		if(myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Origin")&&!isFall)
		{
			isFall=true;	
		}
		
		if(!myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Origin")&&isFall)
		{
			IsDamage=true;	
		}
		
		if(myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Origin")&&IsDamage)
		{
				if(myControl==null)
				{
					// Without a CharacterControl the position is copied unclamped.
					DamageTransformParent.position=gameObject.transform.position;
				}
				
				else
				{
					Vector3 _vcPosi=gameObject.transform.position;
					float _offset=0f;
					if(myControl.m_autocontroll)
					{
						// Under auto control the right edge moves in by 0.4, so a MoveRightDown.x
						// of 10 caps x at 9.6.
						_offset=0.4f;
					}
					// MoveLeftUP gives the left x and top y; MoveRightDown gives the right x and
					// bottom y.
					if(_vcPosi.x<=myControl.MoveLeftUP.position.x)
					{
						_vcPosi.x=myControl.MoveLeftUP.position.x;
					}
					if(_vcPosi.x>=myControl.MoveRightDown.x-_offset)
					{
						_vcPosi.x=myControl.MoveRightDown.x-_offset;
					}
					if(_vcPosi.y<=myControl.MoveRightDown.y)
					{
						_vcPosi.y=myControl.MoveRightDown.y;
					}
					if(_vcPosi.y>=myControl.MoveLeftUP.position.y)
					{
						_vcPosi.y=myControl.MoveLeftUP.position.y;
					}
					DamageTransformParent.position=_vcPosi;
				}
				IsDamage=false;	
		}	
		
		AnyAnimSetFalse();
	}
	
	void AnyAnimSetFalse(){
		
		// Clearing each bool once its state is playing keeps that transition from being taken
		// again.
		if(myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Damage1"))
		{
			myDamageAnim.SetBool("Damage1",false);
		}
		
		if(myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Damage2"))
		{
			myDamageAnim.SetBool("Damage2",false);
		}
		
		if(myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Damage3"))
		{
			myDamageAnim.SetBool("Damage3",false);
		}
		
		if(myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Damage4"))
		{
			myDamageAnim.SetBool("Damage4",false);
		}
		
		if(myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Damage5"))
		{
			myDamageAnim.SetBool("Damage5",false);
		}
		
		if(myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Damage6"))
		{
			myDamageAnim.SetBool("Damage6",false);
		}
		
		if(myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Damage7"))
		{
			myDamageAnim.SetBool("Damage7",false);
		}
		
		if(myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("EmptyDamage"))
		{
			myDamageAnim.SetBool("EmptyDamage",false);
		}
		
		if(myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack1"))
		{
			myDamageAnim.SetBool("Attack1",false);
		}
		
		if(myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack2"))
		{
			myDamageAnim.SetBool("Attack2",false);
		}
		
		if(myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack3"))
		{
			myDamageAnim.SetBool("Attack3",false);
		}
	}
}
