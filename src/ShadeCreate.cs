/*
 * On start, replaces the Shade field with a clone parented to this object at ShadePosi and
 * ShadeScale, and, if ShadePosiY is set, with a clone of it parented to this object's parent. Each
 * frame the shade then takes its world y from that clone, keeping its own x and z.
 */
using UnityEngine;

public class ShadeCreate : MonoBehaviour {
	
	public GameObject ShadePosiY;
	public GameObject Shade;
	public Vector3 ShadeScale=Vector3.one;
	public Vector3 ShadePosi=Vector3.zero;
	// Use this for initialization
	void Start () {
		
		Shade=(GameObject)Instantiate(Shade.gameObject,Vector3.zero,Quaternion.identity);
		Shade.name="Shade";
		Shade.transform.parent=transform;
		Shade.transform.localPosition=ShadePosi;
		Shade.transform.localRotation=Quaternion.identity;
		Shade.transform.localScale=ShadeScale;
		
		if(ShadePosiY!=null)
		{
			ShadePosiY=(GameObject)Instantiate(ShadePosiY.gameObject,Vector3.zero,Quaternion.identity);
			ShadePosiY.transform.parent=transform.parent;
			ShadePosiY.transform.localPosition=Vector3.zero;
			ShadePosiY.name="ShadePosiY";
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(ShadePosiY!=null)
		{
			Shade.transform.position=new Vector3(Shade.transform.position.x,ShadePosiY.transform.position.y,Shade.transform.position.z);
		}
	}
}
