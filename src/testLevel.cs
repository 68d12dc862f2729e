using UnityEngine;

public class testLevel : MonoBehaviour {
	public int a1;
	public int a2;
	ScreenDataControl myc;
	// Use this for initialization
	void Start () {
	
		// Clears the boss and monster data left on _InitCharacter before LoadLevel sets up level
		// a1, a2.
		myc=GameObject.Find("_InitCharacter").GetComponent<ScreenDataControl>();
		myc.AtLevelBossMonster=new MonsterProperty();
		myc.AtLevelMonsters.Clear();
	}
	
	public void LoadLevel()
	{
		myc.InitLevelProperty(a1,a2,ScreenRankEnum.Common);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
