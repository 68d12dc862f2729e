/*
 * Checks the hero's stat pools and gear through Messenger broadcasts on a fresh engine. Hero
 * builds an _InitCharacter object with CharacterProperty and runs one frame, so its C_property is
 * ready to read, and Jacket builds gear for the jacket slot with fixed stats Consituion and FYL
 * and one second stat, BJ at 0.1.
 */
using UnityEngine;
using Xunit;

public class BasePropertyTests
{
    static CharacterProperty Hero()
    {
        return Fresh.Object("_InitCharacter", typeof(CharacterProperty)).GetComponent<CharacterProperty>();
    }

    [Fact]
    public void PoolsStayBetweenZeroAndTheirMaximum()
    {
        Fresh.Start();
        BaseProperty p = Hero().C_property;

        // Reductions far beyond any pool stop at 0 and additions far beyond stop at the maximum;
        // for the arena pool that maximum is MaxHp + 10000.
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
    public void PurpleGearBringsSecondStatsAndABlueItemInItsSlotTakesThemAway()
    {
        Fresh.Start();
        BaseProperty p = Hero().C_property;
        int con = p.GetBasePropertyValue(BasePropertyEnum.Consituion);
        float bj = p.GetSecondPropertyValue(SecondPropertyEnum.BJ);

        Messenger.Broadcast("OutEquip", Jacket(EquipQualityEnum.PurPle, 5));
        Assert.Equal(bj + 0.1f, p.GetSecondPropertyValue(SecondPropertyEnum.BJ), 4);

        // The blue jacket replaces the purple one in the same slot: Consituion ends at its start
        // plus 2, not plus 7, and BJ goes back to its start value, as the blue item brings no
        // second stats.
        Messenger.Broadcast("OutEquip", Jacket(EquipQualityEnum.Blue, 2));
        Assert.Equal(con + 2, p.GetBasePropertyValue(BasePropertyEnum.Consituion));
        Assert.Equal(bj, p.GetSecondPropertyValue(SecondPropertyEnum.BJ), 4);
    }
}
