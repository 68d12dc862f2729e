/*
 * Picks the character and weapon prefabs to load from Resources for the character that also
 * carries CharacterProperty. The character path is built from AtCharacterType and
 * AtCharacterIndex, and setting either property reloads it. UpdateWeaponModel loads a weapon
 * prefab, reloads the character and hands the weapon to CharacterAutoReClothes when
 * CharacterProperty.CharacterPrefab is set.
 */
using UnityEngine;

public class CharacterReClothes : MonoBehaviour {
    public GameObject AtCharacterPrefab;
    [HideInInspector]
    public GameObject AtCharacterWeaponModel;
    private int atCharacterIndex;
    public int AtCharacterIndex
    {
        get { return atCharacterIndex; }
        set { atCharacterIndex = value; UpdateCharacterModel(); }
    }
    private AtCharacterTypeEnum atCharacterType;
    public AtCharacterTypeEnum AtCharacterType
    {
        get { return atCharacterType; }
        set
        {
            atCharacterType = value;
			// Also writes the type to the CharacterProperty on _InitCharacter, which saves it to
			// PlayerPrefs.
			GameObject.Find ("_InitCharacter").GetComponent<CharacterProperty>().CharacterType = value;
            UpdateCharacterModel();
        }
    }
    CharacterProperty myProperty;
    void Start () {
        myProperty = GetComponent<CharacterProperty>();
		// Index 1 is used only for an orange level-10 weapon. Any other non-empty weapon leaves
		// the index at its default 0 without running the setter.
		if(myProperty.GetEquip(EquipTypeEnum.Weapon).EquipID!=0){
		if (myProperty.GetEquip (EquipTypeEnum.Weapon).EquipQuality == EquipQualityEnum.Orange &&myProperty.GetEquip(EquipTypeEnum.Weapon).EquipLevel == 10)
			AtCharacterIndex = 1;
		}else
			AtCharacterIndex = 0;
		AtCharacterType = myProperty.CharacterType;
		UpdateWeaponModel (0, EquipQualityEnum.White);
    }
	public void UpdateMoelselelct(int id)
	{      
			AtCharacterIndex = id;
			AtCharacterType = myProperty.CharacterType;
		UpdateWeaponModel (0, EquipQualityEnum.White);
    }
    public void UpdateWeaponModel(int LV,EquipQualityEnum myQuality)
    {
		Debug.Log ("lv "+LV);
        string lv_String = "CharacterModel/Weapon/";
		// Examples: LV 0 gives Common/Weapon0, an orange LV 10 gives Orange/Weapon1, and any other
		// LV 12 gives Common/Weapon2 through integer division.
		if (LV ==0)
			lv_String += "Common/Weapon0";
		else if(myQuality==EquipQualityEnum.Orange)
		{
			lv_String = lv_String + "Orange/Weapon" +(LV /10).ToString();

		}
		else{
            lv_String = lv_String + "Common/Weapon" + (LV / 5).ToString();

        }
        AtCharacterWeaponModel = Resources.Load(lv_String, typeof(GameObject)) as GameObject;
        UpdateCharacterModel();
        if (myProperty.CharacterPrefab != null)
        {
            myProperty.CharacterPrefab.GetComponent<CharacterAutoReClothes>().SetCharacterWeaponModel(AtCharacterWeaponModel);
        }
    }
    void UpdateCharacterModel()
    {

        // Gives paths such as CharacterModel/T/T1 for a type named T and index 1.
        string name_String = "CharacterModel/"+ AtCharacterType.ToString()+"/"+ AtCharacterType.ToString()+AtCharacterIndex.ToString();
        AtCharacterPrefab = Resources.Load(name_String, typeof(GameObject)) as GameObject;
        
    }
}
