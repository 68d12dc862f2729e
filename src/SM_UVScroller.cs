/*
 * Scrolls a texture by moving the main texture offset of one material slot every frame, at speedX
 * and speedY units per second.
 */
using UnityEngine;

public class SM_UVScroller : MonoBehaviour {
	public int targetMaterialSlot;
	public float speedX;
	public float speedY = 0.5f;
	private float timeWentX;
	private float timeWentY;
	
	void Start () {
	
	}
	void Update () {
		timeWentX = timeWentX+Time.deltaTime*speedX;
		timeWentY = timeWentY+Time.deltaTime*speedY;
		GetComponent<Renderer>().materials[targetMaterialSlot].SetTextureOffset("_MainTex", new Vector2(timeWentX,timeWentY));
	}
}
