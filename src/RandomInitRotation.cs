/*
 * On start, gives objectTran a random local rotation on each enabled axis and a random local scale
 * per axis between the configured bounds.
 */
using UnityEngine;

public class RandomInitRotation : MonoBehaviour {
	
	public Transform objectTran;
	public bool RotaX=false;
	public bool RotaY=false;
	public bool RotaZ=false;
	
	public float ScaleXMin;
	public float ScaleXMax;
	
	public float ScaleYMin;
	public float ScaleYMax;
	
	public float ScaleZMin;
	public float ScaleZMax;
	
	void Start () {
		Vector3 temp=Vector3.zero;
		if(RotaX)
		{
			// The int overload of Random.Range is used, so angles are whole degrees from 0 to 359;
			// disabled axes stay at 0.
			temp.x=Random.Range(0,360);
		}
		if(RotaY)
		{
			temp.y=Random.Range(0,360);
		}
		if(RotaZ)
		{
			temp.z=Random.Range(0,360);
		}
		objectTran.localEulerAngles=temp;
		objectTran.localScale=new Vector3(Random.Range(ScaleXMin,ScaleXMax),Random.Range(ScaleYMin,ScaleYMax),Random.Range(ScaleZMin,ScaleZMax));
	}
	
	void Update () {
	
	}
}
