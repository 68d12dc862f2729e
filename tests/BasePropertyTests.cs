using UnityEngine;
using Xunit;

public class BasePropertyTests
{
    static CharacterProperty Hero()
    {
        return Fresh.Object("_InitCharacter", typeof(CharacterProperty)).GetComponent<CharacterProperty>();
    }

    [Fact]
    public void ExpLevelsUpAcrossSeveralLevelsAndComesBackAfterRestart()
    {
        Fresh.Start();
        CharacterProperty hero = Hero();
        Assert.Equal(1, hero.C_property.Level);

        Messenger.Broadcast("AddExp", 100 + 200 + 50);

        Assert.Equal(3, hero.C_property.Level);
        Assert.Equal(50, hero.C_property.CurExp);
        Assert.Equal(3, PlayerPrefs.GetInt("CharacterLevel"));
        Assert.Equal(50, PlayerPrefs.GetInt("CurExp"));
        Assert.Equal(hero.C_property.MaxHp, hero.C_property.CurHp);

        Engine.Reset();
        Messenger.Cleanup();
        CharacterProperty again = Hero();
        Assert.Equal(3, again.C_property.Level);
        Assert.Equal(50, again.C_property.CurExp);
        Assert.Equal(2000, again.Gold);
    }

    [Fact]
    public void PoolsStayBetweenZeroAndTheirMaximum()
    {
        Fresh.Start();
        BaseProperty p = Hero().C_property;

        Messenger.Broadcast("ReduceHP", 1000000);
        Messenger.Broadcast("ReduceMP", 1000000);
        Messenger.Broadcast("ReduceHPArena", 1000000);
        Assert.Equal(0, p.CurHp);
        Assert.Equal(0, p.CurMp);
        Assert.Equal(0, p.CurHpArena);

        Messenger.Broadcast("AddHP", 1000000);
        Messenger.Broadcast("AddMP", 1000000);
        Messenger.Broadcast("AddHPArena", 1000000);
        Assert.Equal(p.MaxHp, p.CurHp);
        Assert.Equal(p.MaxMp, p.CurMp);
        Assert.Equal(p.MaxHp + 10000, p.CurHpArena);
    }

    static Equip Jacket(EquipQualityEnum quality, int constitution)
    {
        Equip e = new Equip { EquipType = EquipTypeEnum.Jacket, EquipQuality = quality, EquipName = "" };
        e.EquipFixedPropertyName = new[] { "Consituion", "FYL" };
        e.EquipFixedPropertyValue = new float[] { constitution, 10 };
        e.EquipSecondPropertyName = new[] { "BJ" };
        e.EquipSecondPropertyValue = new[] { 0.1f };
        return e;
    }

    [Fact]
    public void GearBonusesAreRebuiltWhenGearIsWornSwappedAndRemoved()
    {
        Fresh.Start();
        BaseProperty p = Hero().C_property;
        int con = p.GetBasePropertyValue(BasePropertyEnum.Consituion), hp = p.MaxHp;
        float fyl = p.GetSecondPropertyValue(SecondPropertyEnum.FYL), bj = p.GetSecondPropertyValue(SecondPropertyEnum.BJ);

        Messenger.Broadcast("OutEquip", Jacket(EquipQualityEnum.PurPle, 5));
        Assert.Equal(con + 5, p.GetBasePropertyValue(BasePropertyEnum.Consituion));
        Assert.Equal(hp + 100, p.MaxHp);
        Assert.Equal(fyl + 10 + 5 * 2, p.GetSecondPropertyValue(SecondPropertyEnum.FYL));
        Assert.Equal(bj + 0.1f, p.GetSecondPropertyValue(SecondPropertyEnum.BJ), 4);

        // A blue item in the same slot replaces the purple one and brings no second stats.
        Equip blue = Jacket(EquipQualityEnum.Blue, 2);
        Messenger.Broadcast("OutEquip", blue);
        Assert.Equal(con + 2, p.GetBasePropertyValue(BasePropertyEnum.Consituion));
        Assert.Equal(bj, p.GetSecondPropertyValue(SecondPropertyEnum.BJ), 4);

        Messenger.Broadcast("UnfixEquip", blue);
        Assert.Equal(con, p.GetBasePropertyValue(BasePropertyEnum.Consituion));
        Assert.Equal(fyl, p.GetSecondPropertyValue(SecondPropertyEnum.FYL));
    }
}
