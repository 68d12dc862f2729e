using UnityEngine;
using System;

/// <summary>
/// The hero's numbers: level, five base stats from the level rates plus gear, second stats derived
/// from them plus gear, HP/MP pools and experience. BJ, HB, MZ, PTGJSD and YDSD are fractions; GJL
/// and FYL whole numbers; HPHFSD and MPHFSD amounts per minute.
/// </summary>
public class BaseProperty
{
    // The level tables go up to level 80, so levelling stops there.
    const int MaxLevel = 80;

    int level = 1;
    float[] levelRate = new float[Enum.GetValues(typeof(BasePropertyEnum)).Length];
    int[] equipBase = new int[Enum.GetValues(typeof(BasePropertyEnum)).Length];
    float[] equipSecond = new float[Enum.GetValues(typeof(SecondPropertyEnum)).Length];
    int curHp, curMp, curHpArena;

    public int Level { get { return level; } }
    public int CurExp { get; private set; }
    public int MaxExp { get { return level * 100; } }

    public int MaxHp { get { return GetBasePropertyValue(BasePropertyEnum.Consituion) * 20 + 100; } }
    public int MaxMp { get { return GetBasePropertyValue(BasePropertyEnum.Willpower) * 10 + 50; } }
    public int MaxHpArena { get { return MaxHp + 10000; } }
    public int CurHp { get { return curHp; } set { curHp = Mathf.Clamp(value, 0, MaxHp); } }
    public int CurMp { get { return curMp; } set { curMp = Mathf.Clamp(value, 0, MaxMp); } }
    public int CurHpArena { get { return curHpArena; } set { curHpArena = Mathf.Clamp(value, 0, MaxHpArena); } }

    /// <summary>Sets the level and the per-level rate of each base stat, in BasePropertyEnum order.</summary>
    public void InitializeProperty(int level, float[] rates)
    {
        this.level = level;
        levelRate = rates;
        CurHp = MaxHp;
        CurMp = MaxMp;
    }

    /// <summary>Adds experience, levelling up as often as it fills MaxExp, and saves both.</summary>
    public void AddExp(int exp)
    {
        CurExp += exp;
        while (CurExp >= MaxExp && level < MaxLevel)
        {
            CurExp -= MaxExp;
            level++;
            CurHp = MaxHp;
            CurMp = MaxMp;
        }
        PlayerPrefs.SetInt("CurExp", CurExp);
        PlayerPrefs.SetInt("CharacterLevel", level);
    }

    public int GetBasePropertyValue(BasePropertyEnum type)
    {
        return (int)(levelRate[(int)type] * (level + 9) * 2) + equipBase[(int)type];
    }

    public float GetSecondPropertyValue(SecondPropertyEnum type)
    {
        float value = equipSecond[(int)type];
        switch (type)
        {
            case SecondPropertyEnum.BJ: return value + GetBasePropertyValue(BasePropertyEnum.Wit) * 0.005f;
            case SecondPropertyEnum.HB: return value + GetBasePropertyValue(BasePropertyEnum.Nimbleness) * 0.003f;
            case SecondPropertyEnum.MZ: return value + GetBasePropertyValue(BasePropertyEnum.Nimbleness) * 0.005f;
            case SecondPropertyEnum.GJL: return value + GetBasePropertyValue(BasePropertyEnum.Might) * 3;
            case SecondPropertyEnum.FYL: return value + GetBasePropertyValue(BasePropertyEnum.Consituion) * 2;
            case SecondPropertyEnum.PTGJSD: return value + GetBasePropertyValue(BasePropertyEnum.Nimbleness) * 0.002f;
            case SecondPropertyEnum.YDSD: return value + GetBasePropertyValue(BasePropertyEnum.Nimbleness) * 0.001f;
            case SecondPropertyEnum.HPHFSD: return value + GetBasePropertyValue(BasePropertyEnum.Consituion) * 3;
            default: return value + GetBasePropertyValue(BasePropertyEnum.Willpower) * 3;
        }
    }

    public void SetEquipBasePropertyValue(BasePropertyEnum type, int value) { equipBase[(int)type] = value; }
    public void SetEquipSecondPropertyValue(SecondPropertyEnum type, float value) { equipSecond[(int)type] = value; }
    public void Add_EquipBasePropertyValue(BasePropertyEnum type, int value) { equipBase[(int)type] += value; }
    public void Add_EquipSecondPropertyValue(SecondPropertyEnum type, float value) { equipSecond[(int)type] += value; }
}
