/*
 * Each frame compares one Euler angle of Target, chosen by ve, with a threshold that Start sets to
 * 40 degrees. When the angle is at or above it (Big) or at or below it (Small), every HideTarget
 * object is deactivated and every ShowTarget object is activated. Nothing switches back when the
 * condition stops holding, so the swap stays until other code resets it.
 */
using UnityEngine;

public class RotaInHideGa : MonoBehaviour {
	public Transform Target;
	
	public Transform[] HideTarget;
	public Transform[] ShowTarget;
	public BigOrSmallEnum myCompare;

	public VecEnum ve=VecEnum.X;
	
	public int rotaAngle=0;
	
	void Start () {
		// Start overwrites any Inspector value of rotaAngle with 40.
		rotaAngle=40;
		
		if(Target==null)
		{
			Target=transform;
		}
		
		// With no hide list, the component's own object is the one hidden.
		if(HideTarget==null)
		{
			HideTarget=new Transform[1];
			HideTarget[0]=transform;	
		}
	}
	

	// Update is called once per frame
	void Update () {
		if(ve ==VecEnum.X)
		{
			// Unity reports eulerAngles in the range 0 to 360, so a tilt of -10 degrees reads as
			// 350 and passes a Big test at 40.
			if(Target.eulerAngles.x>=rotaAngle&&myCompare==BigOrSmallEnum.Big&&ve ==VecEnum.X)
			{
				for(int i=0;i<HideTarget.Length;i++)
				{
					HideTarget[i].gameObject.SetActive(false);	
				}
				
				for(int i=0;i<ShowTarget.Length;i++)
				{
					ShowTarget[i].gameObject.SetActive(true);	
				}
			}
			
			if(Target.eulerAngles.x<=rotaAngle&&myCompare==BigOrSmallEnum.Small&&ve ==VecEnum.X)
			{
				for(int i=0;i<HideTarget.Length;i++)
				{
					HideTarget[i].gameObject.SetActive(false);	
				}	
				
				for(int i=0;i<ShowTarget.Length;i++)
				{
					ShowTarget[i].gameObject.SetActive(true);	
				}
			}
		}
		
		
			if(Target.eulerAngles.y>=rotaAngle&&myCompare==BigOrSmallEnum.Big&&ve ==VecEnum.Y)
			{
				for(int i=0;i<HideTarget.Length;i++)
				{
					HideTarget[i].gameObject.SetActive(false);	
				}	
				
				for(int i=0;i<ShowTarget.Length;i++)
				{
					ShowTarget[i].gameObject.SetActive(true);	
				}			
			}
			if(Target.eulerAngles.y<=rotaAngle&&myCompare==BigOrSmallEnum.Small&&ve ==VecEnum.Y)
			{
				for(int i=0;i<HideTarget.Length;i++)
				{
					HideTarget[i].gameObject.SetActive(false);	
				}	
				
				for(int i=0;i<ShowTarget.Length;i++)
				{
					ShowTarget[i].gameObject.SetActive(true);	
				}			
			}
			
			
			if(Target.eulerAngles.z>=rotaAngle&&myCompare==BigOrSmallEnum.Big&&ve ==VecEnum.Z)
			{
				for(int i=0;i<HideTarget.Length;i++)
				{
					HideTarget[i].gameObject.SetActive(false);	
				}	
				
				for(int i=0;i<ShowTarget.Length;i++)
				{
					ShowTarget[i].gameObject.SetActive(true);	
				}			
			}
			if(Target.eulerAngles.z<=rotaAngle&&myCompare==BigOrSmallEnum.Small&&ve ==VecEnum.Z)
			{
				for(int i=0;i<HideTarget.Length;i++)
				{
					HideTarget[i].gameObject.SetActive(false);	
				}	
				
				for(int i=0;i<ShowTarget.Length;i++)
				{
					ShowTarget[i].gameObject.SetActive(true);	
				}			
			}
	}
}
