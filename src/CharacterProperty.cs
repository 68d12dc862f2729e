/*
 * Keeps the player character's lasting state (type, gold, learned skills and equipped items) and
 * writes most of it to PlayerPrefs as it changes. Start registers Messenger listeners for gold,
 * experience, HP and MP changes and for equipping and removing items. It then initializes
 * C_property from the saved level and loads skills, type, gold and experience. OutEquip stores an
 * item in its slot, flags the slot in IsCharacterEquip, refreshes the weapon model through
 * CharacterReClothes and rebuilds the equipment bonuses. UpdateEquipProperty zeroes every bonus
 * and re-adds those of each occupied slot, so bonuses are recomputed rather than accumulated.
 */
using UnityEngine;
using System;

public class CharacterProperty:MonoBehaviour
{
    [HideInInspector]
    public GameObject CharacterPrefab;
    [HideInInspector]
    public BaseProperty C_property=new BaseProperty();
    AtCharacterTypeEnum characterType;
    [HideInInspector]
    public AtCharacterTypeEnum CharacterType {
        get { return characterType;}
        set {characterType = value;PlayerPrefs.SetInt("CharacterType",(int)value);}
    }
    int  gold;
    public int  Gold
    {
        get { return gold;}
        set
        {
            // The value is clamped at zero, and PlayerPrefs stores the clamped value.
            gold = value;if (gold < 0) { gold = 0; }
            // The UI broadcast only happens in the GamePrepare scene; other scenes just store and
            // save the value.
            if (Application.loadedLevelName == "GamePrepare")
               Messenger.Broadcast("UpdateCharacterGold", gold);
            PlayerPrefs.SetInt("CharacterGold", gold);
        }
    }
    
    /// <summary>
    /// Passed with the saved level to InitializeProperty; the values are used as given.
    /// </summary>
    float[] propertyLevelRate=new float[]{0.76f,0.47f,0.62f,0.82f,0.52f};
    /// <summary>
    /// One flag per CharacterSkillEnum value, indexed by casting the enum to int, so the enum's
    /// values must run from 0 without gaps.
    /// </summary>
    bool[] CharacterSkill = new bool[Enum.GetValues(typeof(CharacterSkillEnum)).Length];
    /// <summary>
    /// One slot per EquipTypeEnum value; a slot's contents count only while the matching
    /// IsCharacterEquip flag is true.
    /// </summary>
    Equip[] CharacterEquip = new Equip[Enum.GetValues(typeof(EquipTypeEnum)).Length];
	[HideInInspector]
	public bool[] IsCharacterEquip= new bool[Enum.GetValues(typeof(EquipTypeEnum)).Length];
    #region start

    private void Start()
    {
        Messenger.AddListener<int>("AddGold", AddGold);
        Messenger.AddListener<int>("AddExp", AddExp);
        Messenger.AddListener<int>("AddHP", AddHP);
        Messenger.AddListener<int>("AddHPArena", AddHPArena);
        Messenger.AddListener<int>("ReduceHP", ReduceHP);
        Messenger.AddListener<int>("ReduceHPArena", ReduceHPArena);
        Messenger.AddListener<int>("AddMP", AddMP);
        Messenger.AddListener<int>("ReduceMP", ReduceMP);
        Messenger.AddListener<int>("ReduceGold", ReduceGold);
        Messenger.AddListener<Equip>("OutEquip", OutEquip);
        Messenger.AddListener<Equip>("UnfixEquip", UnfixEquip);
        C_property.InitializeProperty(PlayerPrefs.GetInt("CharacterLevel", 1), propertyLevelRate);
        if (PlayerPrefs.GetString("OneOperation", string.Empty) == string.Empty)
        {
            Gold = 2000;

            PlayerPrefs.SetString("Skill1", "Yes");
            PlayerPrefs.SetString("Skill2", "Yes");
            PlayerPrefs.SetString("Skill1IsShortcuts", "Skill1");
            PlayerPrefs.SetString("Skill2IsShortcuts", "Skill2");
        }
        for (int i = 0; i < CharacterSkill.Length; i++)
            CharacterSkill[i] = PlayerPrefs.GetString(((CharacterSkillEnum)i).ToString(), string.Empty) == "Yes" ? true : false;
        CharacterType=(AtCharacterTypeEnum)PlayerPrefs.GetInt("CharacterType", 0);
        Gold =PlayerPrefs.GetInt("CharacterGold", 0);
        C_property.AddExp(PlayerPrefs.GetInt("CurExp", 0));
    }
    #endregion

    public void LearnSkill(CharacterSkillEnum myskill)
    {
        CharacterSkill[(int)myskill] = true;
        PlayerPrefs.SetString(myskill.ToString(), "Yes");
    }
    public bool IsLearnSkill(CharacterSkillEnum myskill)
    {
        return CharacterSkill[(int)myskill];
    }


    #region add operation
    public void AddGold(int val)
    {
        // Abs makes the sign irrelevant: AddGold(-50) and AddGold(50) both add 50.
        Gold += Mathf.Abs(val); 
    }
    public void ReduceGold(int val)
    {
        // With 200 gold, ReduceGold(300) gives -100, which the Gold setter clamps to 0.
        Gold -= Mathf.Abs(val); 
    }
    public void AddHP(int val)
    {
		C_property.CurHp += Mathf.Abs(val);
    }
    public void AddHPArena(int val)
    {
        C_property.CurHpArena += Mathf.Abs(val);
    }
    public void ReduceHP(int val)
    {
        // A zero or negative amount is replaced by a random loss from 0 to 9, because the int
        // overload of Random.Range excludes its upper bound.
        if (val <= 0)
            val = UnityEngine.Random.Range(0, 10);
		C_property.CurHp -= Mathf.Abs(val);

    }
    public void ReduceHPArena(int val)
    {
        // Same rule as ReduceHP, applied to the arena HP value.
        if (val <= 0)
            val = UnityEngine.Random.Range(0, 10);
        C_property.CurHpArena -= Mathf.Abs(val);
    }
    public void AddMP(int val)
    {
		C_property.CurMp += Mathf.Abs(val);
    }
    public void ReduceMP(int val)
    {
		C_property.CurMp -= Mathf.Abs(val);
    }
    public void AddExp(int val)
    {
        C_property.AddExp(Mathf.Abs(val));
    }
	/// <summary>
	/// Counts how many of the six listed slots hold orange-quality equipment and saves the count at
	/// once with PlayerPrefs.Save. Empty slots are read through GetEquip as a fresh Equip.
	/// </summary>
	public void CheckItemsOrange(){
		int countWeaponOrange=0;
		if(GetEquip(EquipTypeEnum.Jacket).EquipQuality==EquipQualityEnum.Orange){
			countWeaponOrange=countWeaponOrange+1;
		}
		if(GetEquip(EquipTypeEnum.Necklace).EquipQuality==EquipQualityEnum.Orange){
			countWeaponOrange=countWeaponOrange+1;
		}
		if(GetEquip(EquipTypeEnum.Pants).EquipQuality==EquipQualityEnum.Orange){
			countWeaponOrange=countWeaponOrange+1;
		}
		if(GetEquip(EquipTypeEnum.Shoes).EquipQuality==EquipQualityEnum.Orange){
			countWeaponOrange=countWeaponOrange+1;
		}
		if(GetEquip(EquipTypeEnum.Weapon).EquipQuality==EquipQualityEnum.Orange){
			countWeaponOrange=countWeaponOrange+1;
		}
		if(GetEquip(EquipTypeEnum.Wristband).EquipQuality==EquipQualityEnum.Orange){
			countWeaponOrange=countWeaponOrange+1;
		}
		Debug.Log(countWeaponOrange);
		PlayerPrefs.SetInt("CountWeaponOrange",countWeaponOrange);
		PlayerPrefs.Save();


	}

	/// <summary>
	/// Maps the same orange count to IDWings: 1–2 gives 1, 3 gives 2, 4–5 gives 3 and 6 gives 4. A
	/// count of 0 leaves the stored IDWings unchanged, and nothing is saved explicitly here.
	/// </summary>
	public void CheckWings(){
		int countWeaponOrange=0;
		if(GetEquip(EquipTypeEnum.Jacket).EquipQuality==EquipQualityEnum.Orange){
			countWeaponOrange=countWeaponOrange+1;
		}
		if(GetEquip(EquipTypeEnum.Necklace).EquipQuality==EquipQualityEnum.Orange){
			countWeaponOrange=countWeaponOrange+1;
		}
		if(GetEquip(EquipTypeEnum.Pants).EquipQuality==EquipQualityEnum.Orange){
			countWeaponOrange=countWeaponOrange+1;
		}
		if(GetEquip(EquipTypeEnum.Shoes).EquipQuality==EquipQualityEnum.Orange){
			countWeaponOrange=countWeaponOrange+1;
		}
		if(GetEquip(EquipTypeEnum.Weapon).EquipQuality==EquipQualityEnum.Orange){
			countWeaponOrange=countWeaponOrange+1;
		}
		if(GetEquip(EquipTypeEnum.Wristband).EquipQuality==EquipQualityEnum.Orange){
			countWeaponOrange=countWeaponOrange+1;
		}
		if (countWeaponOrange >= 1 && countWeaponOrange < 3) {
			PlayerPrefs.SetInt ("IDWings", 1);
		} else if (countWeaponOrange == 3) {
			PlayerPrefs.SetInt ("IDWings", 2);
		} else if (countWeaponOrange >= 4 & countWeaponOrange < 6) {
			PlayerPrefs.SetInt ("IDWings", 3);
		} else if (countWeaponOrange == 6) {
			PlayerPrefs.SetInt ("IDWings", 4);
		}


	}
    #endregion

    #region deal with equips
    /// <summary>
    /// An empty slot returns a fresh Equip instead of null, so callers such as CheckItemsOrange can
    /// read fields without checking.
    /// </summary>
    public Equip GetEquip(EquipTypeEnum myType)
    {
        if (IsCharacterEquip[(int)myType])
            return CharacterEquip[(int)myType];
        Equip null_Equip = new Equip();
        return null_Equip;
    }
    public void OutEquip(Equip myEquip)
    {
        // If the slot is already occupied, the knapsack entry of the item being replaced is marked
        // as no longer fitted, but only when SaveFirstTimeIngame is 1.
        if (IsCharacterEquip[(int)myEquip.EquipType])
        {
            EquipTypeEnum curType = CharacterEquip[(int)myEquip.EquipType].EquipType;
            int curID = CharacterEquip[(int)myEquip.EquipType].EquipID;
			if (PlayerPrefs.GetInt ("SaveFirstTimeIngame") == 1) {
				GetComponent<CharacterKnapsack> ().GetEquipItem (curType, curID).IsFitOut = false;
			}
        }
        // The slot gets a new Equip object filled from the argument by AssignEquip, rather than
        // the argument itself.
        CharacterEquip[(int)myEquip.EquipType] = new Equip();
        CharacterEquip[(int)myEquip.EquipType].AssignEquip(myEquip);
		if(PlayerPrefs.GetInt("SaveFirstTimeIngame")==1){
        GetComponent<CharacterKnapsack>().GetEquipItem(myEquip.EquipType, myEquip.EquipID).IsFitOut = true;
		}
        IsCharacterEquip[(int)myEquip.EquipType] = true;
		Debug.Log ("@la ");
		Debug.Log (myEquip.EquipName+" Name Equiped"); 
        // Only weapon changes touch the visible model; other slots only change stats.
        if (myEquip.EquipType == EquipTypeEnum.Weapon)
        {
            Equip myWeapon = GetEquip(EquipTypeEnum.Weapon);
            GetComponent<CharacterReClothes>().UpdateWeaponModel(myWeapon.EquipLevel,myWeapon.EquipQuality);
        }
        UpdateEquipProperty();
    }
    /// <summary>
    /// The slot is chosen by the argument's EquipType, so whatever item occupies that slot is
    /// removed.
    /// </summary>
    public void UnfixEquip(Equip myEquip)
    {
        CharacterEquip[(int)myEquip.EquipType].IsFitOut = false;
        CharacterEquip[(int)myEquip.EquipType] = null;
        IsCharacterEquip[(int)myEquip.EquipType] = false;
        UpdateEquipProperty();
    }
    void UpdateEquipProperty()
    {
        foreach (BasePropertyEnum i in Enum.GetValues(typeof(BasePropertyEnum)))
            C_property.SetEquipBasePropertyValue(i, 0);
        foreach (SecondPropertyEnum i in Enum.GetValues(typeof(SecondPropertyEnum)))
            C_property.SetEquipSecondPropertyValue(i, 0.0f);

        // Slot indexes match EquipTypeEnum order, so IsCharacterEquip[i] guards CharacterEquip[i].
        for (int i = 0; i < CharacterEquip.Length; i++)
        {
            if (IsCharacterEquip[i])
            {
                for (int j = 0; j < CharacterEquip[i].EquipFixedPropertyName.Length; j++)
                    addEquipProperty(i, j, "Fixed");
                // Secondary properties apply only to items whose quality is neither White nor
                // Blue.
                if (CharacterEquip[i].EquipQuality != EquipQualityEnum.White && CharacterEquip[i].EquipQuality != EquipQualityEnum.Blue)
                {
                    for (int j = 0; j < CharacterEquip[i].EquipSecondPropertyName.Length; j++)
                        addEquipProperty(i, j, "Second");
                }
            }
        }
    }
    void addEquipProperty(int EquipIndex, int Propertyindex,string FixedOrSecond)
    {
        string propertyName = string.Empty;
        float propertyValue = 0.0f;
        if (FixedOrSecond == "Fixed")
        {
            propertyName = CharacterEquip[EquipIndex].EquipFixedPropertyName[Propertyindex];
            propertyValue = CharacterEquip[EquipIndex].EquipFixedPropertyValue[Propertyindex];
        }
        else if (FixedOrSecond == "Second")
        {
            propertyName = CharacterEquip[EquipIndex].EquipSecondPropertyName[Propertyindex];
            propertyValue = CharacterEquip[EquipIndex].EquipSecondPropertyValue[Propertyindex];
        }
        if (propertyName == BasePropertyEnum.Consituion.ToString() ||
            propertyName == BasePropertyEnum.Might.ToString() ||
            propertyName == BasePropertyEnum.Nimbleness.ToString() ||
            propertyName == BasePropertyEnum.Willpower.ToString() ||
            propertyName == BasePropertyEnum.Wit.ToString()
            )
            C_property.Add_EquipBasePropertyValue((BasePropertyEnum)Enum.Parse(typeof(BasePropertyEnum), propertyName), (int)propertyValue);
        else
            C_property.Add_EquipSecondPropertyValue((SecondPropertyEnum)Enum.Parse(typeof(SecondPropertyEnum), propertyName), propertyValue);
    }
    #endregion
}
