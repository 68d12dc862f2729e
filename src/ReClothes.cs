/*
 * Drives a character preview. On start it gets the clothing, property and knapsack components from
 * "_InitCharacter", picks a character type from saved PlayerPrefs, and selects male or female
 * after a 0.1 s delay. SetMan and SetWoman swap the type between its Man and Woman forms, save the
 * choice and rebuild the preview model at ModelPosi. That rebuild also replaces a distant copy
 * kept under the property object and applies the equipped weapon model. The old preview is
 * destroyed before each new one is made.
 */
using UnityEngine;
using System.Collections;

public class ReClothes : MonoBehaviour {
	
	public Transform ModelPosi;
	
	CharacterReClothes myClothes;
	CharacterProperty myProperty;
	CharacterKnapsack myKnapsack;
	GameObject atInstantiateModel;
	
	public UIToggle ManToggle;
	public UIToggle WomanToggle;
	public GameObject AtInstantiateModel
	{
		set{atInstantiateModel=value;}
		get{return atInstantiateModel;}
	}
	
	public CustomCharater m_charaterbt;
	/// <summary>
	/// True for male. Start reads it while it still holds false, so the Woman form is picked until
	/// SetBoy runs.
	/// </summary>
	bool manISwoman;
	
	/// <summary>
	/// Eight flags, filled by UpdateIsOwnModel from orange weapons.
	/// </summary>
	bool[] IsOwnModel=new bool[8];
	
	
	
	// Use this for initialization
	void Start () {
		
		myClothes=GameObject.Find("_InitCharacter").GetComponent<CharacterReClothes>();
		myProperty=GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>();
		myKnapsack=GameObject.Find("_InitCharacter").GetComponent<CharacterKnapsack>();
		GameObject jpt = Resources.Load("Prefabs/1",typeof(GameObject)) as GameObject;
		if(PlayerPrefs.GetString("TypeCharacter")=="MJK")
		{
			myClothes.AtCharacterType=manISwoman?AtCharacterTypeEnum.MJK_Man:AtCharacterTypeEnum.MJK_Woman;
		}
		else if(PlayerPrefs.GetString("TypeCharacter")=="SJS")
		{
			myClothes.AtCharacterType=manISwoman?AtCharacterTypeEnum.SJS_Man:AtCharacterTypeEnum.SJS_Woman;	
		}

		if(PlayerPrefs.GetInt("TypeBoy") == 1)
		{
			StartCoroutine(SetBoy(1));
		}
		else
		{
			StartCoroutine(SetBoy(0));
		}
		
		myClothes.UpdateMoelselelct(PlayerPrefs.GetInt("IdSCharacter"));
	}

	IEnumerator SetBoy(int id)
	{
		// Waits 0.1 s, so the switch and model build happen on a later frame than Start.
		yield return new WaitForSeconds(0.1f);
		if(id == 1)
		{
			SetMan();
		}
		else
		{
			SetWoman();
		}
	}
	
	IEnumerator SetDefatluManWoman(AtCharacterTypeEnum myType, float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		if(myType == AtCharacterTypeEnum.MJK_Man || myType == AtCharacterTypeEnum.SJS_Man)
		{
			SetMan();
		}else{
			SetWoman();
		}
	}
	
	
	void UpdateIsOwnModel(){
		foreach(Equip _equip in myKnapsack.GetEquipList(EquipTypeEnum.Weapon))
		{
			if(_equip.EquipQuality==EquipQualityEnum.Orange)
			{
				if(_equip.EquipLevel==10)
				{
					IsOwnModel[1]=true;
				}else{
					// Level 10 sets index 1; other levels map by level/10-1, so level 30 sets
					// index 2 and level 80 sets index 7.
					IsOwnModel[_equip.EquipLevel/10-1]=true;
				}
			}
		}
	}
	
	public void SetMan(){
			manISwoman = true;
			PlayerPrefs.SetInt("TypeBoy", 1);
			if(myClothes.AtCharacterType == AtCharacterTypeEnum.SJS_Woman)
			{
				myClothes.AtCharacterType = AtCharacterTypeEnum.SJS_Man;
			}
				if(myClothes.AtCharacterType == AtCharacterTypeEnum.MJK_Woman)
			{
				myClothes.AtCharacterType = AtCharacterTypeEnum.MJK_Man;
			}
			UpdateInstantiateModel();
	}


	public void SetWoman(){
manISwoman = false;
PlayerPrefs.SetInt("TypeBoy", 0);
if(myClothes.AtCharacterType == AtCharacterTypeEnum.SJS_Man)
{
		myClothes.AtCharacterType = AtCharacterTypeEnum.SJS_Woman;
}
if(myClothes.AtCharacterType == AtCharacterTypeEnum.MJK_Man)
{
		myClothes.AtCharacterType = AtCharacterTypeEnum.MJK_Woman;
}
UpdateInstantiateModel();
	}

		void UpdateInstantiateModel()
		{
				// Destroys the previous preview before the new one is created.
				if(AtInstantiateModel !=null)
				{
			Destroy(AtInstantiateModel);
		}
		AtInstantiateModel=(GameObject)Instantiate(myClothes.AtCharacterPrefab,ModelPosi.position,ModelPosi.rotation);
		SetCharacterPrefab(AtInstantiateModel);
		//设置时装武器
		AtInstantiateModel.GetComponent<CharacterAutoReClothes>().SetCharacterWeaponModel(myClothes.AtCharacterWeaponModel);
	}

	
	void SetCharacterPrefab(GameObject ga)
	{
		if(myProperty.CharacterPrefab!=null)
		{
			Destroy(myProperty.CharacterPrefab);
		}
		
		// The copy is cloned from the preview, placed at y = 1,000,000, renamed and parented under
		// the property object.
		myProperty.CharacterPrefab=(GameObject)Instantiate(ga,new Vector3(0,1000000f,0),Quaternion.identity);
		myProperty.CharacterPrefab.name="CharacterPrefabModel";
		myProperty.CharacterPrefab.transform.parent=myProperty.gameObject.transform;
		Debug.Log("FFG");
		// The equipped weapon's level and quality choose the weapon model.
		Equip _equip=myProperty.GetEquip(EquipTypeEnum.Weapon);
		myClothes.UpdateWeaponModel(_equip.EquipLevel,_equip.EquipQuality);
	}
	
	/// <summary>
	/// Reapplies the weapon model from the equipped weapon without rebuilding the preview.
	/// </summary>
	public void LoadAgainWeapon()
	{
		Equip _equip=myProperty.GetEquip(EquipTypeEnum.Weapon);
		myClothes.UpdateWeaponModel(_equip.EquipLevel,_equip.EquipQuality);
	}
	
}
