/*
 * Keeps equipment in PlayerPrefs as one LitJson string per item, stored under the type name plus
 * EquipID, with a per-type count under the type name plus "Size". Awake loads every stored item
 * into the knapsack and puts back on items marked IsFitOut. It then deletes the stored items and
 * writes the knapsack's contents back, so stored keys follow the knapsack's IDs. After that, the
 * save, update and delete handlers registered with Messenger keep entries and counts current.
 * CreateEquipSerializeData and ParseEquipSerializeData must agree on every property name and
 * layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Text;
using System.Globalization;
/// <summary>
/// 装备加载和保存数据
/// </summary>
public class LoadSaveData : MonoBehaviour
{

    /// <summary>
    /// Found on the _InitCharacter object in Awake; used to read the character level and to wear
    /// loaded items.
    /// </summary>
    CharacterProperty myProperty;

    /// <summary>
    /// Knapsack on the same object; it receives loaded items and is the source when saved data is
    /// rewritten.
    /// </summary>
    CharacterKnapsack myKnapsack;


    //武器数据的数量
    int WeaponSize;
    //武器数据的下标，用于存储装备
    int WeaponIndex;


    //上衣数据的数量
    int JacketSize;
    //上衣数据的下标，用于存储装备
    int JacketIndex;


    //裤子数据的数量
    int PantsSize;
    //裤子数据的下标，用于存储装备
    int PantsIndex;


    //ShoeS数据的数量
    int ShoesSize;
    //ShoeS数据的下标，用于存储装备
    int ShoesIndex;


    //Wristband数据的数量
    int WristbandSize;
    //Wristband数据的下标，用于存储装备
    int WristbandIndex;


    //NecklaceS数据的数量
    int NecklaceSize;
    //NecklaceS数据的下标，用于存储装备
    int NecklaceIndex;


    void Awake()
    {
        // The spreadsheet is opened first because the Equip created at the end of Awake reads its
        // rows through ExcelRead.
        ExcelRead.OpenExcel("装备策划");
        myProperty = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>();
        myKnapsack = GameObject.Find("_InitCharacter").GetComponent<CharacterKnapsack>();

        // Message names are plain strings, so senders must use these exact spellings, including
        // "UpdateEquipDate".
        Messenger.AddListener<Equip>("SaveEquipData", SaveEquipData);
        Messenger.AddListener<Equip>("UpdateEquipDate", UpdateEquipDate);
        Messenger.AddListener<EquipTypeEnum, int>("DelEquipData", DelEquipData);

        // Order matters here. Stored items must reach the knapsack before their keys are deleted,
        // and the rewrite then saves whatever the knapsack holds.
        LoadAnyEquiDataAddKnapsack();

        //清除保存在本地的数据
        DelAnyEquipData();
        //存储装备和数量
        LoadAnyKnapsackEquipAddData();

        // PlayerPrefs.GetInt returns 0 for a missing key. So on each Awake at character level 5 or
        // higher, this adds a level 5 White weapon while GuideLv5 is absent or 0.
        if (myProperty.C_property.Level >= 5 && PlayerPrefs.GetInt("GuideLv5") == 0)
        {
            Equip myEquip = new Equip();
            myEquip.InitEquip(EquipTypeEnum.Weapon, 5, EquipQualityEnum.White);
            myKnapsack.AddEquip(myEquip);
        }

          
    }


    //任意装备加载数据并且加入背包
    void LoadAnyEquiDataAddKnapsack()
    {
        // Casting 0 to length - 1 to EquipTypeEnum assumes the enum values run from 0 without
        // gaps.
        int length  = Enum.GetValues(typeof(EquipTypeEnum)).Length;

        for (int i = 0; i < length; i++)
        {
            //加载数据的数量,第一次为0
            int size = PlayerPrefs.GetInt(((EquipTypeEnum)i) + "Size", 0);

            // The count key is the type name plus "Size", such as "WeaponSize". A missing key
            // reads as 0 and the type is skipped.
            if (size > 0)
            {
                int j = 1;
                //客户端对应的ID从1开始，JSON对应的ID都是从1开始的
                int JsonID = 1;
                // j counts items found while JsonID walks keys from 1, stepping over missing IDs.
                // With size 2 and only Weapon2 and Weapon3 stored, JsonID 1 is empty, 2 and 3
                // load, and the loop ends.
                while (j <= size)
                {

                    string JsonEquipDataStr = PlayerPrefs.GetString(((EquipTypeEnum)i).ToString() + JsonID, string.Empty);
                    // An empty result counts as a gap: it is logged, and only JsonID advances.
                    if(JsonEquipDataStr==string.Empty)
                    {
                        Debug.Log("Trong roi");
                    }
                    else
                    {
                        Equip myEquip = ParseEquipSerializeData(JsonEquipDataStr);
                        myKnapsack.AddEquip(myEquip);
                        if (myEquip.IsFitOut)
                        {
                            // Items saved as worn are put back on the character.
                            myProperty.OutEquip(myEquip);
                        }
                        j++;
                    }
                  
                    JsonID++;
                }

            }
        }

        // Marks that the first load has happened; the value is written only when it is absent.
        if (PlayerPrefs.GetString("OneOperation", string.Empty) == string.Empty)
        {
            PlayerPrefs.SetString("OneOperation", "Yes");
        }

    }



    //删除任意装备已保存的数据
    void DelAnyEquipData()
    {

        int length = Enum.GetValues(typeof(EquipTypeEnum)).Length;

        for (int i = 0; i < length; i++)
        {
            //加载数据的数量,第一次为0
            int size = PlayerPrefs.GetInt(((EquipTypeEnum)i) + "Size", 0);
            if (size > 0)
            {
                int j = 1;
                //客户端对应的ID从1开始，JSON对应的ID都是从1开始的
                int JsonID = 1;
                // Uses the same count-and-gap walk as loading to find each stored item key and
                // remove it; the Size keys themselves stay.
                for (; j <= size; JsonID++)
                {
                    string JsonEquipDataStr = PlayerPrefs.GetString(((EquipTypeEnum)i).ToString() + JsonID, string.Empty);
                    if (JsonEquipDataStr == string.Empty)
                    {
                        continue;
                    }
                    // Concatenating "" gives the same type-name-plus-ID key used everywhere else.
                    PlayerPrefs.DeleteKey(((EquipTypeEnum)i) + "" + JsonID);
                    j++;
                }

            }
        }
    }

    //初始化加入背包数据
    void LoadAnyKnapsackEquipAddData()
    {
        // Writes every knapsack item under its type name plus EquipID. Types with a null list are
        // skipped, and no Size key is written here.
        for (int i = 0; i < Enum.GetValues(typeof(EquipTypeEnum)).Length; i++)
        {
            //获得背包中装备类型的列表
            List<Equip> myKnapsackEquipList = myKnapsack.GetEquipList((EquipTypeEnum)i);

            //如果有该类型的装备，则保存
            if (myKnapsackEquipList != null)
            {
                for (int j = 0; j < myKnapsackEquipList.Count; j++)
                {
                    string JsonEquipDataStr = CreateEquipSerializeData(myKnapsackEquipList[j]);
                    //客户端对应的ID从1开始，JSON对应的ID都是从1开始的
                    PlayerPrefs.SetString(((EquipTypeEnum)i).ToString() + myKnapsackEquipList[j].EquipID, JsonEquipDataStr);
                }
            }
        }
    }




    //保存装备数据 
    public void SaveEquipData(Equip myEquip)
    {
        // Each save raises the type's count and index fields and stores the count under its Size
        // key; the JSON itself goes under the type name plus EquipID.
        string JsonEquipDataStr = CreateEquipSerializeData(myEquip);
        int index = 0;
        switch (myEquip.EquipType)
        {
            case EquipTypeEnum.Weapon:
                WeaponSize++;
                WeaponIndex++;
                index = WeaponIndex;
                PlayerPrefs.SetInt("WeaponSize", WeaponSize);
                break;
            case EquipTypeEnum.Jacket:
                JacketSize++;
                JacketIndex++;
                index = JacketIndex;
                PlayerPrefs.SetInt("JacketSize", JacketSize);
                break;
            case EquipTypeEnum.Pants:
                PantsSize++;
                PantsIndex++;
                index = PantsIndex;
                PlayerPrefs.SetInt("PantsSize", PantsSize);
                break;
            case EquipTypeEnum.Shoes:
                ShoesSize++;
                ShoesIndex++;
                index = ShoesIndex;
                PlayerPrefs.SetInt("ShoesSize", ShoesSize);
                break;
            case EquipTypeEnum.Wristband:
                WristbandSize++;
                WristbandIndex++;
                index = WristbandIndex;
                PlayerPrefs.SetInt("WristbandSize", WristbandSize);
                break;
            case EquipTypeEnum.Necklace:
                NecklaceSize++;
                NecklaceIndex++;
                index = NecklaceIndex;
                PlayerPrefs.SetInt("NecklaceSize", NecklaceSize);
                break;
            default:
                break;
        }
        PlayerPrefs.SetString(myEquip.EquipType.ToString() + myEquip.EquipID, JsonEquipDataStr);

    }


    //更新一个装备
    public void UpdateEquipDate(Equip myEquip)
    {

        // Overwrites only an entry that already exists, so an item that was never saved is not
        // created here.
        if (PlayerPrefs.GetString(myEquip.EquipType.ToString()  + myEquip.EquipID.ToString(), string.Empty) != string.Empty)
        {

            string JsonEquipDataStr = CreateEquipSerializeData(myEquip);
            PlayerPrefs.SetString(myEquip.EquipType.ToString() +  myEquip.EquipID.ToString(), JsonEquipDataStr);
            Debug.Log(myEquip.EquipType.ToString()  + myEquip.EquipID.ToString());
            Debug.Log(JsonEquipDataStr);
        }
    }

    //删除一个已保存的装备
    public void DelEquipData(EquipTypeEnum myType, int id)
    {
        // Removes the item key, then lowers the type's count by one and stores it, so WeaponSize 3
        // becomes 2. The ID gaps this leaves are what the loading loops step over.
        PlayerPrefs.DeleteKey(myType.ToString() +  id);
        Debug.Log(myType.ToString() +  id);
        Debug.Log("ID" + id);
        int size = 0;
        switch (myType)
        {
            case EquipTypeEnum.Weapon:
                size= WeaponSize = WeaponSize - 1;
                break;
            case EquipTypeEnum.Jacket:
                size = JacketSize = JacketSize - 1;
                break;
            case EquipTypeEnum.Pants:
                size = PantsSize = PantsSize - 1;
                break;
            case EquipTypeEnum.Shoes:
                size = ShoesSize = ShoesSize - 1;
                break;
            case EquipTypeEnum.Wristband:
                size = WristbandSize = WristbandSize - 1;
                break;
            case EquipTypeEnum.Necklace:
                size = NecklaceSize = NecklaceSize - 1;
                break;
            default:
                break;

        }
        PlayerPrefs.SetInt(myType.ToString() + "Size",size );
        Debug.Log(myType.ToString() + "Size" + size);
    }



    //反序列化一个装备数据
    public Equip ParseEquipSerializeData(string equipStr)
    {
        // Rebuilds an Equip from text written by CreateEquipSerializeData, reading each property
        // written there.
        JsonData myEquipJson = JsonMapper.ToObject(equipStr);
        JsonData tempJsonDataList;//临时存储list列表

        Equip myEquip = new Equip();
        myEquip.EquipID = (int)myEquipJson["EquipID"];
        // Enums are stored by name and restored with Enum.Parse, so renaming an enum member breaks
        // loading of items saved under the old name.
        myEquip.EquipType = (EquipTypeEnum)Enum.Parse(typeof(EquipTypeEnum), (string)myEquipJson["EquipType"]);
        myEquip.EquipLevel = (int)myEquipJson["EquipLevel"];
        myEquip.EquipQuality = (EquipQualityEnum)Enum.Parse(typeof(EquipQualityEnum), (string)myEquipJson["EquipQuality"]);
        myEquip.EquipName = (string)myEquipJson["EquipName"];
        myEquip.EquipSpriteIconName = (string)myEquipJson["EquipSpriteIconName"];

        //读取固定属性
        tempJsonDataList = myEquipJson["EquipFixedProperty"];
        myEquip.EquipFixedPropertyName[0] = (string)tempJsonDataList[0]["EquipFixedPropertyName"];
        // LitJson's JsonData has no float conversion. The stored number is turned back into its
        // JSON text and parsed as a float with invariant culture: 3.5 becomes "3.5", then 3.5f.
        myEquip.EquipFixedPropertyValue[0] = float.Parse(tempJsonDataList[0]["EquipFixedPropertyValue"].ToJson(), CultureInfo.InvariantCulture);
        myEquip.EquipFixedPropertyName[1] = (string)tempJsonDataList[1]["EquipFixedPropertyName"];
        myEquip.EquipFixedPropertyValue[1] = float.Parse(tempJsonDataList[1]["EquipFixedPropertyValue"].ToJson(), CultureInfo.InvariantCulture);
        //读取附加属性
        tempJsonDataList = myEquipJson["EquipSecondProperty"];

        // An empty extra-property list leaves the arrays null, which matches what
        // CreateEquipSerializeData writes for null arrays.
        if (tempJsonDataList.Count > 0)
        {
            myEquip.EquipSecondPropertyName = new string[tempJsonDataList.Count];
            myEquip.EquipSecondPropertyValue = new float[tempJsonDataList.Count];
            for (int i = 0; i < tempJsonDataList.Count; i++)
            {
                myEquip.EquipSecondPropertyName[i] = (string)tempJsonDataList[i]["EquipSecondPropertyName"];
                myEquip.EquipSecondPropertyValue[i] = float.Parse(tempJsonDataList[i]["EquipSecondPropertyValue"].ToJson(), CultureInfo.InvariantCulture);
            }
        }


        myEquip.BuyPrice = (int)myEquipJson["BuyPrice"];
        myEquip.SellPrice = (int)myEquipJson["SellPrice"];
        myEquip.IsFitOut = (bool)myEquipJson["IsFitOut"];
        return myEquip;
    }


    //序列化一个装备数据
    public string CreateEquipSerializeData(Equip myEquip)
    {
        // Writes one JSON object through LitJson's JsonWriter into the StringBuilder; each
        // property name here is a key that ParseEquipSerializeData reads.
        StringBuilder str = new StringBuilder();
        JsonWriter myJson = new JsonWriter(str);

        //创建一个数据类, 数据格式为结构体类型
        myJson.WriteObjectStart();
        myJson.WritePropertyName("EquipID");
        myJson.Write(myEquip.EquipID);
        myJson.WritePropertyName("EquipType");
        // Type and quality are written as enum names, and ParseEquipSerializeData turns them back
        // with Enum.Parse.
        myJson.Write(myEquip.EquipType.ToString());
        myJson.WritePropertyName("EquipLevel");
        myJson.Write(myEquip.EquipLevel);
        myJson.WritePropertyName("EquipQuality");
        myJson.Write(myEquip.EquipQuality.ToString());
        myJson.WritePropertyName("EquipName");
        myJson.Write(myEquip.EquipName);
        myJson.WritePropertyName("EquipSpriteIconName");
        myJson.Write(myEquip.EquipSpriteIconName);


        //固定属性
        myJson.WritePropertyName("EquipFixedProperty");
        //创建向量类型的对象
        myJson.WriteArrayStart();
        // Exactly two fixed-property objects are written, one for each fixed slot.
        myJson.WriteObjectStart();
        myJson.WritePropertyName("EquipFixedPropertyName");
        myJson.Write(myEquip.EquipFixedPropertyName[0]);
        myJson.WritePropertyName("EquipFixedPropertyValue");
        myJson.Write(myEquip.EquipFixedPropertyValue[0]);
        myJson.WriteObjectEnd();
        myJson.WriteObjectStart();
        myJson.WritePropertyName("EquipFixedPropertyName");
        myJson.Write(myEquip.EquipFixedPropertyName[1]);
        myJson.WritePropertyName("EquipFixedPropertyValue");
        myJson.Write(myEquip.EquipFixedPropertyValue[1]);
        myJson.WriteObjectEnd();
        myJson.WriteArrayEnd();


        //附加属性
        myJson.WritePropertyName("EquipSecondProperty");
        myJson.WriteArrayStart();
        // A null name array writes an empty list. Values are read by the name array's index, so
        // both arrays must be the same length.
        if (myEquip.EquipSecondPropertyName != null)
        {
            for (int i = 0; i < myEquip.EquipSecondPropertyName.Length; i++)
            {
                myJson.WriteObjectStart();
                myJson.WritePropertyName("EquipSecondPropertyName");
                myJson.Write(myEquip.EquipSecondPropertyName[i]);
                myJson.WritePropertyName("EquipSecondPropertyValue");
                myJson.Write(myEquip.EquipSecondPropertyValue[i]);
                myJson.WriteObjectEnd();
            }
        }

        myJson.WriteArrayEnd();


        //装备价格
        myJson.WritePropertyName("BuyPrice");
        myJson.Write(myEquip.BuyPrice);
        myJson.WritePropertyName("SellPrice");
        myJson.Write(myEquip.SellPrice);


        //是否装备上
        myJson.WritePropertyName("IsFitOut");
        myJson.Write(myEquip.IsFitOut);
        // The object ends after IsFitOut. The display name, shop name and private roll fields are
        // not part of the stored data.
        myJson.WriteObjectEnd();
        return str.ToString();
    }






}
