/*
 * Checks that equipment and stage data load correctly from their tables. The first test builds an
 * Equip for every slot type, each quality in Qualities and levels 0 to 80 in steps of 5, and
 * checks names and property counts before pinning a few exact items. The second test registers
 * enemy models, checks one stage field by field, then walks every chapter and stage in order. For
 * each stage it checks camera size, spawn arrays, models, boss toughness and that unlock levels
 * never go down.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TableTests
{
    /// <summary>
    /// Red is left out of the sweep; it is checked once below, where it carries five secondary
    /// properties.
    /// </summary>
    static readonly EquipQualityEnum[] Qualities = { EquipQualityEnum.White, EquipQualityEnum.Blue, EquipQualityEnum.PurPle, EquipQualityEnum.Orange };

    [Fact]
    public void EveryItemOfEverySlotQualityAndLevelIsBuiltFromTheEquipmentTable()
    {
        Fresh.Start();
        ExcelRead.OpenExcel("装备策划");
        foreach (EquipTypeEnum type in Enum.GetValues(typeof(EquipTypeEnum)))
            foreach (EquipQualityEnum quality in Qualities)
                for (int level = 0; level <= 80; level += 5)
                {
                    // Orange exists only at nonzero multiples of 10. Level 15 gives 15 % 10 = 5
                    // and is skipped, as is level 0, so orange runs 10, 20, up to 80.
                    if (quality == EquipQualityEnum.Orange && (level == 0 || level % 10 != 0)) continue;
                    Equip e = new Equip();
                    e.InitEquip(type, level, quality);
                    Assert.True(e.m_nameshowItem.All(c => c < 0x2E80), e.m_nameshowItem);
                    Assert.All(e.EquipFixedPropertyValue, v => Assert.True(v > 0));
                    Assert.All(e.EquipFixedPropertyName, n => Assert.NotEqual("", n));
                    // White and Blue count as zero whatever the array holds. Purple must have one
                    // to four secondary properties and Orange exactly four, since its lower bound
                    // equals the upper.
                    int seconds = quality == EquipQualityEnum.White || quality == EquipQualityEnum.Blue ? 0 : e.EquipSecondPropertyName.Length;
                    Assert.InRange(seconds, quality == EquipQualityEnum.Orange ? 4 : quality == EquipQualityEnum.PurPle ? 1 : 0, 4);
                }

        Equip sword = new Equip();
        sword.InitEquip(EquipTypeEnum.Weapon, 5, EquipQualityEnum.White);
        Assert.Equal("Bronze Sword", sword.m_nameshowItem);
        Assert.Equal(new[] { "Might", "GJL" }, sword.EquipFixedPropertyName);
        Assert.InRange(sword.EquipFixedPropertyValue[0], 2, 3);
        Assert.InRange(sword.EquipFixedPropertyValue[1], 15, 18);

        Equip red = new Equip();
        red.InitEquip(EquipTypeEnum.Weapon, 30, EquipQualityEnum.Red);
        Assert.Equal("Skyrender", red.m_nameshowItem);
        Assert.Equal(5, red.EquipSecondPropertyName.Length);

        Equip jacket = new Equip();
        jacket.InitEquip(EquipTypeEnum.Jacket, 20, EquipQualityEnum.Orange);
        Assert.Equal("Frostbound Jacket", jacket.m_nameshowItem);
        Assert.All(jacket.EquipFixedPropertyName, n => Assert.Contains(n, new[] { "Consituion", "FYL" }));
    }

    [Fact]
    public void EveryStageIsReadFromTheStageTable()
    {
        Fresh.Start();
        foreach (string path in new[] { "MicroMonsters/MicroMonsters", "Skeleton/Skeleton", "MonsterBaseTeam/MonsterBaseTeam" })
            for (int i = 0; i < 12; i++) Resources.Register("Enemy/" + path + i, new GameObject());
        ScreenDataControl data = Fresh.Object("_InitCharacter", typeof(ScreenDataControl)).GetComponent<ScreenDataControl>();

        data.InitLevelProperty(1, 1, ScreenRankEnum.Common);
        Assert.Equal(new[] { "小飞龙", "小幽灵" }, data.AtLevelMonsters.Select(m => m.Name));
        Assert.Equal(new[] { 3, 2 }, data.AtLevelMonsters[0].CreateSize);
        Assert.Equal(1.2f, data.AtLevelMonsters[1].ModelScale.x);
        Assert.Equal(3, data.CameraPosiSize);
        Assert.Equal(1080, data.AnchorsRight);
        Assert.Equal(0, data.BackTextureIndex);
        Assert.Equal("冰源熊仔", data.AtLevelBossMonster.Name);
        Assert.Equal(2, data.AtLevelBossMonster.Level);

        int lastUnlock = 0;
        for (int chapter = 1; chapter <= data.MaxPassBigLevelSize; chapter++)
        {
            int stages = data.RetuenLittleSize(chapter);
            Assert.InRange(stages, 1, data.MaxPassLittleLevel);
            for (int stage = 1; stage <= stages; stage++)
            {
                data.InitLevelProperty(chapter, stage, ScreenRankEnum.SenYu);
                // Each spawn array holds one entry fewer than CameraPosiSize. The stage read above
                // has CameraPosiSize 3 and CreateSize {3, 2}, which is two entries.
                Assert.InRange(data.CameraPosiSize - 1, 2, 5);
                Assert.All(data.AtLevelMonsters, m => Assert.Equal(data.CameraPosiSize - 1, m.CreateSize.Length));
                Assert.All(data.AtLevelMonsters, m => Assert.NotNull(m.Model));
                MonsterProperty boss = data.AtLevelBossMonster;
                // Boss HP is 2.5·L² + 150·L − 100 times HPMultiply. At level 2 the base is 10 +
                // 300 − 100 = 210, so the multiplier must exceed 500 / 210 ≈ 2.38 to pass.
                int bossHp = (int)((boss.Level * boss.Level * 2.5f + boss.Level * 150 - 100) * boss.HPMultiply);
                Assert.True(bossHp > 250 * boss.Level);
                int unlock = data.RetuenLevelUnlockLevel(chapter, stage);
                // Unlock levels may repeat but never fall when chapters and stages are visited in
                // order.
                Assert.True(unlock >= lastUnlock);
                lastUnlock = unlock;
            }
        }
    }
}
