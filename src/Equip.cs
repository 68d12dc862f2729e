/*
 * Builds one piece of equipment from spreadsheet rows read through ExcelRead. InitEquip stores
 * type, level and quality, rolls a price, picks an icon name, then hands off to a per-type setter.
 * The weapon setter uses its own rows and columns. The five other setters choose a name row and a
 * column range, then share SetAnyEquip, which rolls fixed and extra properties inside that range.
 * Each property cell holds one number or a "min~max" range that TweenMaxMinProperty turns into a
 * value. The row index, column range and property count live in private fields that AssignEquip
 * copies along with the public data.
 */
using UnityEngine;
using System.Globalization;

public class Equip : MonoBehaviour
{

    //装备ID
    public int EquipID;

    //装备类型
    public EquipTypeEnum EquipType;

    //装备等级
    public int EquipLevel;

    //装备品质
    public EquipQualityEnum EquipQuality;

    //装备名称
    public string EquipName;

    //显示在界面上的装备名称
    public string m_nameshowItem;

    //商店显示名称
    public string EquitShopName;

    //装备图片
    public string EquipSpriteIconName;

    //固定属性名称
    public string[] EquipFixedPropertyName = new string[2];

    //固定属性值
    public float[] EquipFixedPropertyValue = new float[2];

    //装备附加属性名称
    public string[] EquipSecondPropertyName;

    //装备附加属性值
    public float[] EquipSecondPropertyValue;

    //装备购买价格
    public int BuyPrice;

    //装备售价
    public int SellPrice;

    //装备是否装备上
    public bool IsFitOut;

    //附加属性条目数量
    int PropertySize;

    //固定属性索引Y
    int FixedIndexY;

    //附加属性索引的起始
    int SecondPropertyIndexXBegin;

    //附加属性索引的终点
    int SecondPropertyIndexXEnd;

    //初始化装备
    public void InitEquip(EquipTypeEnum myEquipType, int MyEquipLevel, EquipQualityEnum MyEquipQuality)
    {
        // Type, level and quality must be stored before SetPrice and SetIconName run, because both
        // read these fields.
        EquipType = myEquipType;
        EquipLevel = MyEquipLevel;
        EquipQuality = MyEquipQuality;
        SetPrice();
        SetIconName();
        // SetPrice has to run first because the sell price is half the buy price, truncated toward
        // zero: a buy price of 775 sells for 387.
        SellPrice = (int)(BuyPrice * 0.5f);
        // Only the six listed types get a name and properties; any other value leaves them unset.
        switch (myEquipType)
        {
            case EquipTypeEnum.Weapon:
                SetWeapon();
                break;
            case EquipTypeEnum.Jacket:
                SetJacket();
                break;
            case EquipTypeEnum.Pants:
                SetPants();
                break;
            case EquipTypeEnum.Shoes:
                SetShoes();
                break;
            case EquipTypeEnum.Wristband:
                SetWristband();
                break;
            case EquipTypeEnum.Necklace:
                SetNecklace();
                break;
            default:
                break;
        }

    }

    //复制一个装备的数据
    public void AssignEquip(Equip myEquip)
    {
        // Copies another instance's data field by field. The display name is rebuilt from the
        // source's EquipName through ConvertNameItem rather than copied.
        EquipID = myEquip.EquipID;
        EquipType = myEquip.EquipType;
        EquipLevel = myEquip.EquipLevel;
        EquipQuality = myEquip.EquipQuality;
        EquipName = myEquip.EquipName;
        m_nameshowItem = ConvertNameItem.Instance.ConverAll(myEquip.EquipName);
        EquipSpriteIconName = myEquip.EquipSpriteIconName;
        // The fixed arrays are filled in place, so this instance keeps its own two-slot arrays and
        // expects the source's arrays to be no longer than them.
        for (int i = 0; i < myEquip.EquipFixedPropertyName.Length; i++)
        {
            EquipFixedPropertyName[i] = myEquip.EquipFixedPropertyName[i];
        }
        for (int i = 0; i < myEquip.EquipFixedPropertyValue.Length; i++)
        {
            EquipFixedPropertyValue[i] = myEquip.EquipFixedPropertyValue[i];
        }
        // Extra-property arrays are newly allocated, so the two instances never share them; a null
        // source array leaves this instance's own array as it was.
        if (myEquip.EquipSecondPropertyName != null)
        {
            EquipSecondPropertyName = new string[myEquip.EquipSecondPropertyName.Length];
            for (int i = 0; i < myEquip.EquipSecondPropertyName.Length; i++)
            {
                EquipSecondPropertyName[i] = myEquip.EquipSecondPropertyName[i];
            }
        }
        if (myEquip.EquipSecondPropertyValue != null)
        {
            EquipSecondPropertyValue = new float[myEquip.EquipSecondPropertyValue.Length];
            for (int i = 0; i < myEquip.EquipSecondPropertyValue.Length; i++)
            {
                EquipSecondPropertyValue[i] = myEquip.EquipSecondPropertyValue[i];
            }
        }

        BuyPrice = myEquip.BuyPrice;
        SellPrice = myEquip.SellPrice;
        IsFitOut = myEquip.IsFitOut;
        // The private roll state is copied too, so the copy keeps the source's row index, column
        // range and property count.
        PropertySize = myEquip.PropertySize;
        FixedIndexY = myEquip.FixedIndexY;
        SecondPropertyIndexXBegin = myEquip.SecondPropertyIndexXBegin;
        SecondPropertyIndexXEnd = myEquip.SecondPropertyIndexXEnd;
    }



    //获得装备图片的名称
    void SetIconName()
    {
        // The four checks cover each type and quality pairing exactly once: non-weapon non-Orange,
        // non-weapon Orange, weapon non-Orange, weapon Orange.
        if (EquipType != EquipTypeEnum.Weapon && EquipQuality != EquipQualityEnum.Orange)
        {
            // Example: a level 20 non-Orange jacket gets "20_" followed by the type's numeric enum
            // value.
            EquipSpriteIconName = EquipLevel.ToString() + "_" + (int)EquipType;
        }

        if (EquipType != EquipTypeEnum.Weapon && EquipQuality == EquipQualityEnum.Orange)
        {

            // The letter is the character code level/10 - 1 + 65, so level 10 gives 'A' and level
            // 20 gives 'B'; a level 20 Orange item becomes "20_B" followed by the type's numeric
            // value.
            EquipSpriteIconName = EquipLevel.ToString() + "_" + (char)((EquipLevel / 10 - 1 + 65)) + (int)EquipType;
        }

        if (EquipType == EquipTypeEnum.Weapon && EquipQuality != EquipQualityEnum.Orange)
        {
            // Integer division groups weapon levels in steps of five: levels 10 to 14 all give
            // "CommonWeapon2".
            EquipSpriteIconName = "CommonWeapon" + EquipLevel / 5;
        }

        if (EquipType == EquipTypeEnum.Weapon && EquipQuality == EquipQualityEnum.Orange)
        {
            // Orange weapons step by ten: level 25 gives "OrangeWeapon2".
            EquipSpriteIconName = "OrangeWeapon" + EquipLevel / 10;
        }
    }

    //设置装备价格
    void SetPrice()
    {
        // Unity's integer Random.Range excludes its upper bound, so a level 10 White item costs
        // 750 to 799.
        if (EquipQuality == EquipQualityEnum.White)
        {
            BuyPrice = Random.Range(EquipLevel * 55 + 200, EquipLevel * 60 + 200);
        }
        else if (EquipQuality == EquipQualityEnum.Blue)
        {
            BuyPrice = Random.Range(EquipLevel * 80 + 200, EquipLevel * 90 + 200);
        }
        else if (EquipQuality == EquipQualityEnum.PurPle)
        {
            BuyPrice = Random.Range(EquipLevel * 400 + 200, EquipLevel * 450 + 200);
        }
        else
        {
            // Orange, Red and any other quality share the top band; level 10 gives 5200 to 5799.
            BuyPrice = Random.Range(EquipLevel * 500 + 200, EquipLevel * 600 + 200);
        }

    }

    //设置一个武器
    void SetWeapon()
    {
        //固定属性按表格的下标赋值
        int FixedIndexX1 = 0;
        int FixedIndexX2 = 0;
        // Each quality picks two value columns for the fixed properties and a row from the level.
        // Purple, Orange and Red also set the extra-property column range and count.
        if (EquipQuality == EquipQualityEnum.White)
        {
            FixedIndexX1 = 4;
            FixedIndexX2 = 7;
            // Row example: a level 23 White weapon reads row 23/5 + 1 = 5.
            FixedIndexY = EquipLevel / 5 + 1;
        }
        else if (EquipQuality == EquipQualityEnum.Blue)
        {
            FixedIndexX1 = 5;
            FixedIndexX2 = 8;
            FixedIndexY = EquipLevel / 5 + 1;
        }
        else if (EquipQuality == EquipQualityEnum.PurPle)
        {
            FixedIndexX1 = 6;
            FixedIndexX2 = 9;
            FixedIndexY = EquipLevel / 5 + 1;
            SecondPropertyIndexXBegin = 10;
            SecondPropertyIndexXEnd = 13;
            // Integer Random.Range(1, 4) yields 1, 2 or 3 extra properties.
            PropertySize = Random.Range(1, 4);
        }
        else if (EquipQuality == EquipQualityEnum.Orange)
        {
            FixedIndexX1 = 4;
            FixedIndexX2 = 5;
            // Orange and Red use rows stepped by ten from 20, so level 30 reads row 23.
            FixedIndexY = EquipLevel / 10 + 20;
            SecondPropertyIndexXBegin = 6;
            SecondPropertyIndexXEnd = 9;
            PropertySize = 4;
        }
        else if (EquipQuality == EquipQualityEnum.Red)
        {
            FixedIndexX1 = 4;
            FixedIndexX2 = 5;
            FixedIndexY = EquipLevel / 10 + 20;
            SecondPropertyIndexXBegin = 6;
            SecondPropertyIndexXEnd = 9;
            PropertySize = 5;
        }

        // Column 0 of the chosen row is read as the name. The same text becomes the shop name and,
        // after ConvertNameItem, the display name.
        EquipName = ExcelRead.ReadExcel(0, FixedIndexY);
        EquitShopName = EquipName;
        m_nameshowItem = ConvertNameItem.Instance.ConverAll(ExcelRead.ReadExcel(0, FixedIndexY));

        // Weapons always get Might and GJL as their fixed properties, with values taken from the
        // two chosen columns.
        EquipFixedPropertyName[0] = BasePropertyEnum.Might.ToString();
        EquipFixedPropertyValue[0] = TweenMaxMinProperty(ExcelRead.ReadExcel(FixedIndexX1, FixedIndexY));
        EquipFixedPropertyName[1] = SecondPropertyEnum.GJL.ToString();
        EquipFixedPropertyValue[1] = TweenMaxMinProperty(ExcelRead.ReadExcel(FixedIndexX2, FixedIndexY));


        //附加属性
        if (EquipQuality != EquipQualityEnum.White && EquipQuality != EquipQualityEnum.Blue)
        {
            // White and Blue weapons skip this block and get no extra-property arrays; the other
            // qualities get PropertySize entries.
            EquipSecondPropertyName = new string[PropertySize];
            EquipSecondPropertyValue = new float[PropertySize];
            for (int i = 0; i < PropertySize; i++)
            {
                int k;
                string P_name = string.Empty;
                float P_value = 0;
                // The upper bound is end + 1 because integer Random.Range excludes it, so k covers
                // all four columns from begin to begin + 3. Rolls are independent, so a property
                // can appear more than once.
                k = Random.Range(SecondPropertyIndexXBegin, SecondPropertyIndexXEnd + 1);//附加属性的下标
                // The offset from begin decides the name: +0 is GJL, +1 Might, +2 PTGJSD and +3
                // MZ. The value comes from column k of the same row.
                if (k == SecondPropertyIndexXBegin)
                {
                    P_name = SecondPropertyEnum.GJL.ToString();
                }
                if (k == SecondPropertyIndexXBegin + 1)
                {
                    P_name = BasePropertyEnum.Might.ToString();
                }
                if (k == SecondPropertyIndexXBegin + 2)
                {
                    P_name = SecondPropertyEnum.PTGJSD.ToString();
                }
                if (k == SecondPropertyIndexXBegin + 3)
                {
                    P_name = SecondPropertyEnum.MZ.ToString();
                }
                P_value = TweenMaxMinProperty(ExcelRead.ReadExcel(k, FixedIndexY));
                EquipSecondPropertyName[i] = P_name;
                EquipSecondPropertyValue[i] = P_value;
            }
        }





    }


    //设置一个上衣
    void SetJacket()
    {
        int j1;
        // Orange items read column 3 of rows stepped by ten from 35, and every other quality reads
        // column 0 of rows stepped by five from 31. Example: level 20 Blue reads row 35, while
        // level 20 Orange reads row 37.
        j1 = EquipQuality == EquipQualityEnum.Orange ? 3 : 0;
        int y1 = EquipQuality == EquipQualityEnum.Orange ? EquipLevel / 10 + 35 : EquipLevel / 5 + 31;
        // EquipName gets an internal suffix and the shop name is the bare cell. The display name
        // is the converted cell plus an English suffix.
        EquipName = ExcelRead.ReadExcel(j1, y1) + "Top";
        EquitShopName = ExcelRead.ReadExcel(j1, y1);
        m_nameshowItem = ConvertNameItem.Instance.ConverAll(ExcelRead.ReadExcel(j1, y1)) + " Jacket";
        // Columns 1 to 2 map through JudegPropertyName to Consituion and FYL, so jacket properties
        // come only from those two.
        SecondPropertyIndexXBegin = 1;
        SecondPropertyIndexXEnd = 2;
        SetAnyEquip();
    }

    //设置一个裤子
    void SetPants()
    {
        int j2;
        j2 = EquipQuality == EquipQualityEnum.Orange ? 3 : 0;
        int y2 = EquipQuality == EquipQualityEnum.Orange ? EquipLevel / 10 + 35 : EquipLevel / 5 + 31;
        EquipName = ExcelRead.ReadExcel(j2, y2) + "Bottom";
        EquitShopName = ExcelRead.ReadExcel(j2, y2);
        m_nameshowItem = ConvertNameItem.Instance.ConverAll(ExcelRead.ReadExcel(j2, y2)) + " Pants";
        // Pants use the same column range as jackets.
        SecondPropertyIndexXBegin = 1;
        SecondPropertyIndexXEnd = 2;
        SetAnyEquip();
    }
    //设置一个鞋子
    void SetShoes()
    {
        int j3;
        j3 = EquipQuality == EquipQualityEnum.Orange ? 3 : 0;
        int y3 = EquipQuality == EquipQualityEnum.Orange ? EquipLevel / 10 + 35 : EquipLevel / 5 + 31;
        EquipName = ExcelRead.ReadExcel(j3, y3) + "Shoes";
        EquitShopName = ExcelRead.ReadExcel(j3, y3);
        m_nameshowItem = ConvertNameItem.Instance.ConverAll(ExcelRead.ReadExcel(j3, y3)) + " Shoes";
        // Columns 8 to 11 map to HB, MZ, YDSD and Nimbleness.
        SecondPropertyIndexXBegin = 8;
        SecondPropertyIndexXEnd = 11;
        SetAnyEquip();
    }

    //设置一个护腕
    void SetWristband()
    {
        int j4;
        j4 = EquipQuality == EquipQualityEnum.Orange ? 3 : 0;
        int y4 = EquipQuality == EquipQualityEnum.Orange ? EquipLevel / 10 + 35 : EquipLevel / 5 + 31;
        EquipName = ExcelRead.ReadExcel(j4, y4) + "Bracers";
        EquitShopName = ExcelRead.ReadExcel(j4, y4);
        m_nameshowItem = ConvertNameItem.Instance.ConverAll(ExcelRead.ReadExcel(j4, y4)) + " Wristband";
        // Columns 3 to 7 map to FYL, Willpower, MZ, PTGJSD and GJL.
        SecondPropertyIndexXBegin = 3;
        SecondPropertyIndexXEnd = 7;
        SetAnyEquip();
    }

    //设置一个项链
    void SetNecklace()
    {
        int j5;
        j5 = EquipQuality == EquipQualityEnum.Orange ? 3 : 0;
        int y5 = EquipQuality == EquipQualityEnum.Orange ? EquipLevel / 10 + 35 : EquipLevel / 5 + 31;
        EquipName = ExcelRead.ReadExcel(j5, y5) + "necklace";
        EquitShopName = ExcelRead.ReadExcel(j5, y5);
        m_nameshowItem = ConvertNameItem.Instance.ConverAll(ExcelRead.ReadExcel(j5, y5)) + " Necklace";
        // Columns 12 to 17 map to Wit, Willpower, Might, Consituion, PTGJSD and BJ.
        SecondPropertyIndexXBegin = 12;
        SecondPropertyIndexXEnd = 17;
        SetAnyEquip();
    }

    //固定属性和附加属性排列与武器不同，所以统一设置
    void SetAnyEquip()
    {
        // Callers set the column range before calling this, and it picks the value row from
        // quality and level. At level 20 the row is 55 for White, 75 for Blue, 95 for Purple and
        // 113 for Orange.
        switch (EquipQuality)
        {
            case EquipQualityEnum.White:
                FixedIndexY = EquipLevel / 5 + 51;
                break;
            case EquipQualityEnum.Blue:
                FixedIndexY = EquipLevel / 5 + 71;
                break;
            case EquipQualityEnum.PurPle:
                FixedIndexY = EquipLevel / 5 + 91;
                break;
            case EquipQualityEnum.Orange:
                FixedIndexY = EquipLevel / 10 + 111;
                break;
        }
        //固定属性
        int i = Random.Range(SecondPropertyIndexXBegin, SecondPropertyIndexXEnd + 1);
        int j = Random.Range(SecondPropertyIndexXBegin, SecondPropertyIndexXEnd + 1);
        // The two fixed properties are rolled independently from the same range, so both can land
        // on the same column and name.
        EquipFixedPropertyName[0] = JudegPropertyName(i);
        EquipFixedPropertyValue[0] = TweenMaxMinProperty(ExcelRead.ReadExcel(i, FixedIndexY));
        EquipFixedPropertyName[1] = JudegPropertyName(j);
        EquipFixedPropertyValue[1] = TweenMaxMinProperty(ExcelRead.ReadExcel(j, FixedIndexY));
        //附加属性
        if (EquipQuality == EquipQualityEnum.PurPle)
        {
            // Purple gets 1 to 3 extra properties and Orange gets 4. Other qualities keep
            // PropertySize as it was; on a fresh instance that is 0, which gives empty arrays.
            PropertySize = Random.Range(1, 4);
        }
        else if (EquipQuality == EquipQualityEnum.Orange)
        {
            PropertySize = 4;
        }
        EquipSecondPropertyName = new string[PropertySize];
        EquipSecondPropertyValue = new float[PropertySize];
        //附加属性
        for (int k = 0; k < PropertySize; k++)
        {
            // Each extra property rolls its own column, so names can repeat; both name and value
            // come from column i.
            i = Random.Range(SecondPropertyIndexXBegin, SecondPropertyIndexXEnd + 1);
            j = Random.Range(SecondPropertyIndexXBegin, SecondPropertyIndexXEnd + 1);
            EquipSecondPropertyName[k] = JudegPropertyName(i);
            EquipSecondPropertyValue[k] = TweenMaxMinProperty(ExcelRead.ReadExcel(i, FixedIndexY));
        }
    }


    //判断是否是浮点类型
    public bool PropertyIsFloat(string P_name)
    {
        // Returns true for BJ, HB, MZ, PTGJSD and YDSD, and false for any other name, including an
        // empty one.
        if (P_name == SecondPropertyEnum.BJ.ToString() || P_name == SecondPropertyEnum.HB.ToString() || P_name == SecondPropertyEnum.MZ.ToString() || P_name == SecondPropertyEnum.PTGJSD.ToString() || P_name == SecondPropertyEnum.YDSD.ToString())
        {
            return true;
        }
        return false;
    }

    //判断属性名
    string JudegPropertyName(int x)
    {
        // Maps a spreadsheet column index to a property name. Several columns share a name (9 and
        // 5 both give MZ), and any index outside 1 to 17 gives an empty string.
        if (x == 14)
        {
            return BasePropertyEnum.Might.ToString();
        }
        if (x == 12)
        {
            return BasePropertyEnum.Wit.ToString();
        }
        if (x == 11)
        {
            return BasePropertyEnum.Nimbleness.ToString();
        }
        if (x == 1 || x == 15)
        {
            return BasePropertyEnum.Consituion.ToString();
        }
        if (x == 4 || x == 13)
        {
            return BasePropertyEnum.Willpower.ToString();
        }
        if (x == 17)
        {
            return SecondPropertyEnum.BJ.ToString();
        }
        if (x == 8)
        {
            return SecondPropertyEnum.HB.ToString();
        }
        if (x == 9 || x == 5)
        {
            return SecondPropertyEnum.MZ.ToString();
        }
        if (x == 7)
        {
            return SecondPropertyEnum.GJL.ToString();
        }
        if (x == 2 || x == 3)
        {
            return SecondPropertyEnum.FYL.ToString();
        }
        if (x == 16 || x == 6)
        {
            return SecondPropertyEnum.PTGJSD.ToString();
        }
        if (x == 10)
        {
            return SecondPropertyEnum.YDSD.ToString();
        }
        return string.Empty;
    }



    //将浮动区间的字符创，变成浮点型
    float TweenMaxMinProperty(string str)
    {
        // Reads a cell holding either one number or "min~max", and returns that number or a random
        // value in the range.
        string F_value = string.Empty;
        string L_value = string.Empty;
        int i = 0;
        for (; i < str.Length; i++)
        {
            if (str[i] != '~')
            {
                // Characters before the first '~' form the lower bound.
                L_value += str[i];
            }
            else
            {
                break;
            }

        }
        // With no '~', the whole text serves as both bounds.
        if (i == str.Length)
        {
            F_value = L_value;
        }
        // Skips the '~'. When there was none, i goes past the end and the next loop adds nothing.
        i++;
        for (; i < str.Length; i++)
        {
            F_value += str[i];
        }
        // Example: "3~7" gives L_value "3" and F_value "7", then a random float from 3 to 7, while
        // "12" and "5~5" return exactly that number. Invariant culture makes '.' the decimal
        // separator, and an empty cell makes float.Parse throw.
        if (L_value == F_value)
        {
            return float.Parse(F_value, CultureInfo.InvariantCulture);
        }
        else
        {
            return Random.Range(float.Parse(L_value, CultureInfo.InvariantCulture), float.Parse(F_value, CultureInfo.InvariantCulture));
        }
    }

    //输出装备的调试信息
    public void DebugEquip()
    {
        // Writes each field to the Unity console, passing property names through
        // ConvertPropertyName.
        Debug.Log("类型：" + EquipType);
        Debug.Log("名称：" + EquipName);
        Debug.Log("品质：" + EquipQuality);
        Debug.Log("等级：" + EquipLevel);
        string isfitout = IsFitOut == true ? "是" : "否";
        Debug.Log("是否装备上：" + isfitout);
        Debug.Log("ID：" + EquipID);


        for (int i = 0; i < EquipFixedPropertyName.Length; i++)
        {
            Debug.Log("固定属性---" + ConvertPropertyName(EquipFixedPropertyName[i]) + ":" + EquipFixedPropertyValue[i]);
        }
        // The extra-property arrays can be null, as on White and Blue weapons.
        if (EquipSecondPropertyName != null)
        {
            for (int i = 0; i < EquipSecondPropertyName.Length; i++)
            {
                Debug.Log("附加属性---" + ConvertPropertyName(EquipSecondPropertyName[i]) + ":" + EquipSecondPropertyValue[i]);
            }
        }
    }

    //转换属性名为英文
    public string ConvertPropertyName(string x)
    {
        // Maps a stored property name to an English label; unknown names, including empty ones,
        // give an empty string.
        if (x == BasePropertyEnum.Might.ToString())
        {
            return "Strength";
        }
        if (x == BasePropertyEnum.Wit.ToString())
        {
            return "Intelligence";
        }
        if (x == BasePropertyEnum.Nimbleness.ToString())
        {
            return "Agility";
        }
        if (x == BasePropertyEnum.Consituion.ToString())
        {
            return "Vitality";
        }
        if (x == BasePropertyEnum.Willpower.ToString())
        {
            return "Endurance";
        }
        if (x == SecondPropertyEnum.BJ.ToString())
        {
            return "Crit Damage";
        }
        if (x == SecondPropertyEnum.HB.ToString())
        {
            return "Evasion";
        }
        if (x == SecondPropertyEnum.MZ.ToString())
        {
            return "Hit Damage";
        }
        if (x == SecondPropertyEnum.GJL.ToString())
        {
            return "ATK";
        }
        if (x == SecondPropertyEnum.FYL.ToString())
        {
            return "Armor";
        }
        if (x == SecondPropertyEnum.PTGJSD.ToString())
        {
            return "Atk speed";
        }
        if (x == SecondPropertyEnum.YDSD.ToString())
        {
            return "Speed";
        }
        return string.Empty;
    }


}
