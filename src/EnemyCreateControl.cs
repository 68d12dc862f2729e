/*
 * Spawns each stage's enemy wave and the level boss, and plays an ambient sound at random
 * intervals. Start sizes its state from ScreenDataControl, so that data must be filled first. Each
 * Update compares the character's x with the camera's limit points. Crossing a point spawns that
 * stage's wave once, and each spawned enemy is added to CharacterAttackControl.EnemyList and
 * counted in EnemtSumNumBer. While that count is zero, camera limits past the cleared stages are
 * released, and reaching the last point also spawns the boss.
 */
using UnityEngine;
using System;

public class EnemyCreateControl : MonoBehaviour {

	/// <summary>
	/// Live enemy count kept in a static field; this class only increments it and resets it to 0 in
	/// Start.
	/// </summary>
	public static int EnemtSumNumBer = 0;

	public UITexture BackTexture;
	private CharacterAttackControl myCharacterAttackControl;
	private CharacterControl myControl;
	private ScreenDataControl myScreendata;
	private CameraControl myCameraCoontrol;

	private Transform AtCharacterPosi;
	
	/// <summary>
	/// One flag per small stage, set once its wave spawns; CameraPosiSize counts limit points
	/// including the start, so 3 stages give 3 flags.
	/// </summary>
	private bool[] IsCreateMonster;
	/// <summary>
	/// 1-based index of the furthest stage triggered so far; 0 before the first crossing.
	/// </summary>
	private int AtLevelIndex;
	private bool isCreateBoss;

	private const int MaxLevelSize = 5;

	public int MinPlayerBackSoundTime = 10;
	public int MaxPlayerBackSoundTime = 25;

	private float atPlayerBackSoundTime;
	
	// Use this for initialization
	void Start () {
		myCharacterAttackControl = GameObject.Find ("CharacterControl").GetComponent<CharacterAttackControl> ();
		myControl = GameObject.Find ("CharacterControl").GetComponent<CharacterControl> ();
		AtCharacterPosi = GameObject.Find ("CharacterControl").GetComponent <CharacterControl>().AtCharacterPrefab.transform;
		myScreendata = GameObject.Find ("_InitCharacter").GetComponent<ScreenDataControl> ();
		myCameraCoontrol = GameObject.Find ("MoveCamera").GetComponent<CameraControl> ();

		IsCreateMonster = new bool[myScreendata.CameraPosiSize - 1];

		// BackTextureIndex is stored as the XML value minus 1, so adding 1 back makes a value of 2
		// load Back2.
		string str = "Texture/Back/Back" + (myScreendata.BackTextureIndex + 1).ToString ();
		Texture2D tex = Resources.Load (str, typeof(Texture2D)) as Texture2D;
		BackTexture.mainTexture = tex;

		BackTexture.SetAnchor (BackTexture.transform.parent.gameObject, 0, 0, myScreendata.AnchorsRight, 0);

		// The int overload of Random.Range excludes its maximum, so with the defaults the delay is
		// a whole number from 10 to 24.
		atPlayerBackSoundTime = UnityEngine.Random.Range (MinPlayerBackSoundTime, MaxPlayerBackSoundTime);

		// Reset here because static fields outlive scene objects.
		EnemtSumNumBer = 0;

	}

	void Update()
	{
		InCharacterLevel ();
		PlayerBackSound ();
	}
	
	private void InCharacterLevel()
	{
		// Several points can be crossed in one frame; each then spawns, and AtLevelIndex ends on
		// the furthest.
		for (int i = 0; i < IsCreateMonster.Length; i++)
		{
			if(AtCharacterPosi.position.x >= myCameraCoontrol.LimitPosi[i + 1].x &&
			   IsCreateMonster[i] == false)
			{
				IsCreateMonster[i] = true;
				AtLevelIndex = i + 1;
				CreateEnemy(myCameraCoontrol.LimitPosi[i + 1]);
			}
		}

		// Runs every frame while no enemies remain, setting the camera flag two past each spawned
		// stage; the last stage is excluded.
		if(EnemtSumNumBer == 0 && AtLevelIndex != myScreendata.CameraPosiSize - 1)
		{
			for(int i = 0;i < IsCreateMonster.Length;i++)
			{
				if(IsCreateMonster[i])
				{
					myCameraCoontrol.IsLimitMove[i + 2] = true;
				}
			}
		}

		// Spawns in the same frame as the last stage's wave, once, at the final limit point
		// lowered by 0.5.
		if(AtLevelIndex == (myScreendata.CameraPosiSize - 1) && isCreateBoss == false)
		{
			isCreateBoss = true;
			GameObject ga = Instantiate(myScreendata.AtLevelBossMonster.Model,
			                           Vector3.zero,
			                           Quaternion.identity) as GameObject;
			ga.transform.parent = this.transform;
			ga.transform.localPosition = myCameraCoontrol.LimitPosi[myScreendata.CameraPosiSize - 1] - new Vector3(0.0f,0.5f,0.0f);
			ga.transform.localEulerAngles = new Vector3(0.0f,90.0f,0.0f);
			ga.transform.localScale = myScreendata.AtLevelBossMonster.ModelScale;
			ga.tag = "BossTag";
			ga.name = myScreendata.AtLevelBossMonster.Name;
			ga.GetComponent<EnemyProperty>().InitProperty(myScreendata.AtLevelBossMonster.Level,
			                                              myScreendata.AtLevelBossMonster.HPMultiply,
			                                              myScreendata.AtLevelBossMonster.ATKMultiply,
			                                              myScreendata.AtLevelBossMonster.DEFMultiply,
			                                              true,myScreendata.Rank);

			myCharacterAttackControl.EnemyList.Add(ga);

			EnemtSumNumBer ++;
		}
	}

	/// <summary>
	/// Spawn box spans 1.75 either side of posi.x and runs in y from the top movement bound to
	/// posi.y; posi.x 10 gives x from 8.25 to 11.75.
	/// </summary>
	private void CreateEnemy(Vector3 posi)
	{
		Vector3 MinVect3 = new Vector3 (posi.x - 1.75f,
		                               myControl.MoveLeftUP.position.y,
		                               0.0f);

		Vector3 MaxVect3 = new Vector3 (posi.x + 1.75f,
		                                posi.y,
		                                0.0f);

		// Each monster type picks one base point, and its copies cluster within 0.4 of it.
		foreach(MonsterProperty monster in myScreendata.AtLevelMonsters)
		{
			Vector3 basePosi = new Vector3(UnityEngine.Random.Range(MinVect3.x,MaxVect3.x),
			                               UnityEngine.Random.Range(MinVect3.y,MaxVect3.y),
			                               0.0f);

			// One count per stage, read at AtLevelIndex minus 1; a count of 0 spawns none of this
			// type.
			for(int i = 0;i < monster.CreateSize[AtLevelIndex - 1];i++)
			{
				Vector3 newPosi = new Vector3(UnityEngine.Random.Range(basePosi.x - 0.4f,
				                                                       basePosi.x + 0.4f),
				                              UnityEngine.Random.Range(basePosi.y - 0.4f,
				                                                       basePosi.y + 0.4f),
				                              0.0f);


				// Clamp to the movement bounds: MoveLeftUP gives left and top, MoveRightDown right
				// and bottom.
				if(newPosi.x <= myControl.MoveLeftUP.position.x)
				{
					newPosi.x = myControl.MoveLeftUP.position.x;
				}
				if(newPosi.x >= myControl.MoveRightDown.x)
				{
					newPosi.x = myControl.MoveRightDown.x;
				}
				if(newPosi.y <= myControl.MoveRightDown.y)
				{
					newPosi.y = myControl.MoveRightDown.y;
				}
				if(newPosi.y >= myControl.MoveLeftUP.position.y)
				{
					newPosi.y = myControl.MoveLeftUP.position.y;
				}

				GameObject ga = Instantiate(monster.Model,
				                           Vector3.zero,
				                           Quaternion.identity) as GameObject;
				ga.transform.parent = this.transform;
				ga.transform.localPosition = newPosi;
				ga.transform.localEulerAngles = new Vector3(0.0f,90.0f,0.0f);
				ga.transform.localScale = monster.ModelScale;
				ga.name = monster.Name;

				ga.GetComponent<EnemyProperty>().InitProperty(monster.Level,
				                                              monster.HPMultiply,
				                                              monster.ATKMultiply,
				                                              monster.DEFMultiply,
				                                              false,myScreendata.Rank);

				myCharacterAttackControl.EnemyList.Add(ga);

				EnemtSumNumBer ++;
			}
		}

	}

	/// <summary>
	/// Calls Death on every object tagged EnemyTag; the boss carries BossTag and is reached only by
	/// CleanBoss.
	/// </summary>
	public void CleanAnyEnemy()
	{
		GameObject[] EnemyGB = GameObject.FindGameObjectsWithTag("EnemyTag");

		foreach(GameObject ga in EnemyGB)
		{
			ga.GetComponent<EnemyAttackControl>().Death();
		}
	}

	public void CleanBoss()
	{
		GameObject[] EnemyGB = GameObject.FindGameObjectsWithTag("BossTag");
		
		foreach(GameObject ga in EnemyGB)
		{
			ga.GetComponent<EnemyAttackControl>().Death();
		}
	}

	/// <summary>
	/// Counts down by frame time; at zero the clip plays once at 0.7 volume on the main camera's
	/// AudioSource and a new delay is drawn.
	/// </summary>
	private void PlayerBackSound()
	{
		if(atPlayerBackSoundTime <= 0.0f)
		{
			Camera.main.GetComponent<AudioSource>().PlayOneShot (myScreendata.ScreenBackSound,0.7f);
			atPlayerBackSoundTime = UnityEngine.Random.Range (MinPlayerBackSoundTime, MaxPlayerBackSoundTime);
		}
		else
		{
			atPlayerBackSoundTime -= Time.deltaTime;
		}
	}

}
