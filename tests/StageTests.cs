/*
 * Plays stage 1-1 of the first chapter from a new save. ToStage starts the game, walks the town
 * guide and opens the stage, and the tests then steer the hero with touches, clicks and waits
 * through Do. Hero, HeroX and Enemies look up the hero's controller, the model's X and the enemies
 * under LevelControl afresh on each call, so they follow waves as they appear and die. The numbers
 * checked come from the stage: a 420 HP hero, camera limits at 3 and 6, and 16/9 from the camera's
 * centre to its right side.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Fresh;

public class StageTests
{
    static CharacterControl Hero() { return GameObject.Find("CharacterControl").GetComponent<CharacterControl>(); }
    static float HeroX() { return GameObject.Find("CharacterPrefabModel").transform.position.x; }
    /// <summary>
    /// GetComponentsInChildren without includeInactive leaves out switched-off objects, so only
    /// active enemies are counted.
    /// </summary>
    static EnemyProperty[] Enemies() { return GameObject.Find("LevelControl").GetComponentsInChildren<EnemyProperty>(); }

    /// <summary>Into stage 1-1, on a device with the given culture when one is named.</summary>
    static void ToStage(string culture = null)
    {
        Game();
        // The culture is set after Game, because Fresh.Start resets it to the invariant culture,
        // and before the stage is opened and its table read.
        if (culture != null) System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo(culture);
        ToTown();
        Do("click MapTab", "click Chapter1", "click Stage1", "click Fight", "wait 0.5");
    }

    [Fact]
    public void MapOpensStagesByProgressAndLevelAndHellTakesFiveTickets()
    {
        Game();
        ToTown();
        Do("click MapTab");
        // Tapping a locked chapter lands on its lock overlay, which Do reports as the object that
        // took the tap.
        Assert.Equal("Chapter2Locked takes the tap\n", Do("click Chapter2"));
        Assert.Throws<System.ArgumentException>(() => Player.Find("Chapter1Locked"));
        Do("click Chapter1");
        Assert.NotNull(Player.Find("Stage1"));
        Assert.NotNull(Player.Find("Stage2Locked"));

        PlayerPrefs.SetInt("PassLittleLevel", 1);
        Do("click BackToChapters", "click Chapter1");
        // Progress alone does not open stage 2: with PassLittleLevel at 1 it stays locked until
        // 100 experience takes the hero to level 2.
        Assert.NotNull(Player.Find("Stage2Locked"));
        Messenger.Broadcast("AddExp", 100);
        Do("click BackToChapters", "click Chapter1", "click Stage2");
        Assert.Equal("1-2", Text("LoadLevelWindow/Stage"));
        Assert.Equal("New level", Text("Stage2/New"));

        // Four steps up the difficulty reach Hell.
        Do("click RankUp", "click RankUp", "click RankUp", "click RankUp");
        Assert.Equal("Hell", Text("Difficulty"));
        Do("click Fight");
        Assert.Equal("Not enough ticket！", Text("WarningWindow/Content"));
        // Without tickets Hell refuses with a warning; with 6, entering leaves 1, so it takes
        // five, and the stage index becomes 2.
        Init<CharacterKnapsack>().SetProp(PropEnum.Ticket, 6);
        Do("click Fight", "wait 0.5");
        Assert.Equal("GameScreen", Application.loadedLevelName);
        Assert.Equal(1, Init<CharacterKnapsack>().GetPropValue(PropEnum.Ticket));
        Assert.Equal(ScreenRankEnum.SenYu, Init<ScreenDataControl>().Rank);
        Assert.Equal(2, Init<ScreenDataControl>().atLittleLevelIndex);
    }

    [Fact]
    public void JoystickRunsTheHeroAndTheEdgeOpensWaveByWave()
    {
        // On a device whose decimal mark is a comma the stage table still reads 1.2 as 1.2.
        ToStage("de-DE");
        // Touching at 340, 160 holds the joystick; after a second the hero is between 0.5 and 1.5
        // on X, with the camera at most 0.05 behind it.
        Do("touch 340 160", "wait 1");
        Assert.InRange(HeroX(), 0.5f, 1.5f);
        Assert.InRange(GameObject.Find("MoveCamera").transform.position.x, HeroX() - 0.05f, HeroX());
        // The camera stops at the open limit point; the edge is the camera's right side there.
        Do("wait 4");
        Assert.Equal(3, GameObject.Find("MoveCamera").transform.position.x, 3);
        // With the camera held at 3, the hero's right bound is 3 + 16/9 ≈ 4.78.
        Assert.Equal(3 + 16f / 9, Hero().MoveRightDown.x, 3);
        Assert.InRange(HeroX(), 3, 3 + 16f / 9);
        // The first wave is four enemies; the one at index 3, a green-named ghost, has (int)(52.5
        // × 1.2) = 63 HP.
        Assert.Equal(3 + 1, Enemies().Length);
        Assert.Equal("1.Small dragon", Enemies()[0].GetComponentInChildren<HPBarUI>().LaName.text);
        Assert.Equal(Color.white, Enemies()[0].GetComponentInChildren<HPBarUI>().LaName.color);
        Assert.Equal("1.Small ghost", Enemies()[3].GetComponentInChildren<HPBarUI>().LaName.text);
        Assert.Equal(Color.green, Enemies()[3].GetComponentInChildren<HPBarUI>().LaName.color);
        Assert.Equal((int)(52.5f * 1.2f), Enemies()[3].MaxHp);
        // Turned past 40° on Y, an enemy hides its spawn glow.
        Assert.False(Enemies()[0].transform.Find("SpawnGlow").gameObject.activeSelf);
        // Releasing and touching at 40, 170 for half a second turns the hero the other way, to
        // 270° on Y.
        Do("untouch", "touch 40 170", "wait 0.5", "untouch");
        Assert.Equal(270, GameObject.Find("CharacterPrefabModel").transform.eulerAngles.y, 1);

        foreach (EnemyProperty e in Enemies()) e.GetComponent<EnemyAttackControl>().Death();
        Do("wait 0.1");
        // Once the wave is dead the next limit opens and the bound moves on by 3, to 6 + 16/9 ≈
        // 7.78.
        Assert.Equal(6 + 16f / 9, Hero().MoveRightDown.x, 3);
    }

    /// <summary>
    /// Damage numbers are root objects named HDText; this collects their label texts.
    /// </summary>
    static string[] Popups() { return Engine.Roots.Where(g => g.name == "HDText").Select(g => g.GetComponent<HPTextUI>().label.text).ToArray(); }

    [Fact]
    public void AttacksAndSkillsHitWithNumbersCostMpAndCoolDown()
    {
        ToStage();
        // The weapon glows while the hero fights and not while it stands still.
        CheckEffectWeapon glow = GameObject.Find("CharacterPrefabModel").GetComponentInChildren<CheckEffectWeapon>();
        Assert.False(glow.m_effect.activeSelf);
        // Holding Attack lights the weapon effect within 0.2 seconds.
        Do("press Attack", "wait 0.2");
        Assert.True(glow.m_effect.activeSelf);
        Do("release Attack", "wait 1");
        Do("touch 340 160", "wait 4", "untouch");
        int hp = Enemies().Sum(e => e.MaxHp);
        // A skill slows time down while it plays.
        Do("click Skill1", "wait 0.5");
        Assert.Equal(0.2f, Time.timeScale);
        Do("wait 2");
        // MP has dropped from its full 150, and the skill's shade is more than half filled while
        // its cooldown runs.
        Assert.NotEqual("150/150", Text("HUD/MP"));
        Assert.True(Player.Find("Skill1/Shade").GetComponent<UISprite>().fillAmount > 0.5f);
        int mp = Init<CharacterProperty>().C_property.CurMp;
        // A second tap during the cooldown must not spend MP, so CurMp cannot end below the value
        // read before it.
        Do("click Skill1", "wait 0.7");
        Assert.True(Init<CharacterProperty>().C_property.CurMp >= mp);
        // Auto fight walks up to the nearest enemy and holds the attack.
        Do("click Auto", "wait 6", "click Auto", "wait 0.5");
        // Either a kill or any enemy bar below full shows that the auto fight landed hits.
        Assert.True(Enemies().Length < 4 || Enemies().Any(e => e.GetComponentInChildren<HPBarUI>().bar.value < 1));
        // A popup reads as an optional Critical or Hit, then a minus sign and digits, such as -35
        // or Critical-70.
        Assert.Contains(Popups(), t => System.Text.RegularExpressions.Regex.IsMatch(t, "^(Critical|Hit)?-[0-9]+$"));
    }

    [Fact]
    public void HitBoxCountsEnemiesWithinReachOnXAndY()
    {
        ToStage();
        // Walking to the first wave makes its four enemies exist before they are moved.
        Do("touch 340 160", "wait 4", "untouch");
        CharacterAttackControl attack = GameObject.Find("CharacterControl").GetComponent<CharacterAttackControl>();
        EnemyProperty[] e = Enemies();
        e[0].transform.position = new Vector3(1, -0.5f, 0);
        e[1].transform.position = new Vector3(1.6f, -0.5f, 0);
        e[2].transform.position = new Vector3(1, -0.9f, 0);
        e[3].transform.position = new Vector3(1.7f, -0.5f, 0);
        // The box is centred at (1, −0.5) with reach 0.6 on X and 0.3 on Y, and Z plays no part:
        // e[0] is at the centre and e[1] exactly 0.6 away on X still counts, while e[2] is 0.4
        // away on Y and e[3] 0.7 away on X. Hits keep the enemies' order.
        GameObject[] hit = attack.BoxAttackJudge(new Vector3(1, -0.5f, 5), 0.6f, 0.3f);
        Assert.Equal(new[] { e[0].gameObject, e[1].gameObject }, hit);
    }

    [Fact]
    public void PotionsHealWithACooldownRegenTicksAndAutoToggles()
    {
        Game();
        ToTown();
        Init<CharacterKnapsack>().SetProp(PropEnum.HPPotion, 2);
        Do("click MapTab", "click Chapter1", "click Stage1", "click Fight", "wait 0.5");
        // The count reads X and the number, and an unused potion's shade is empty.
        Assert.Equal("X2", Text("HPPotion/Count"));
        Assert.Equal(0, Player.Find("HPPotion/Shade").GetComponent<UISprite>().fillAmount);
        Hero().ReduceHP(300);
        // A 420 HP hero hit for 300 keeps 120.
        Assert.Equal("120/420", Text("HUD/HP"));
        Do("click HPPotion");
        // A potion heals 60% of the maximum: 0.6 × 420 = 252, giving 372.
        Assert.Equal(120 + 252, Init<CharacterProperty>().C_property.CurHp);
        Assert.Equal("X1", Text("HPPotion/Count"));
        // A second tap right after is held back by the cooldown, so the count stays X1.
        Do("click HPPotion");
        Assert.Equal("X1", Text("HPPotion/Count"));
        int before = Init<CharacterProperty>().C_property.CurHp;
        Do("wait 1.1");
        // After 1.1 seconds the regeneration has added one point.
        Assert.Equal(before + 1, Init<CharacterProperty>().C_property.CurHp);

        Do("click Auto");
        // AutoOn is shown while auto fight is on and is gone once it is tapped off.
        Assert.NotNull(Player.Find("AutoOn"));
        Do("click Auto");
        Assert.Throws<System.ArgumentException>(() => Player.Find("AutoOn"));
        // Auto fight alone clears the stage, wave by wave and then the boss.
        Do("click Auto", "wait 60");
        // Sixty seconds is enough for the whole run; passing stage 1 sets PassLittleLevel to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("PassLittleLevel"));
    }

    [Fact]
    public void WavesChaseAndHitTheHeroAndTheBossComesAtTheLastLimit()
    {
        ToStage();
        Do("touch 340 160", "wait 4", "untouch", "wait 8");
        // Eight seconds beside the first wave is long enough for it to hurt the hero below 420.
        Assert.True(Init<CharacterProperty>().C_property.CurHp < 420);
        foreach (EnemyProperty e in Enemies()) e.ReduceHp(100000);
        // 3.5 seconds after the wave dies the next limit is open, and walking there brings the
        // boss.
        Do("wait 3.5", "touch 340 160", "wait 4", "untouch");
        GameObject boss = GameObject.FindGameObjectsWithTag("BossTag").Single();
        Assert.Equal("冰源熊仔", boss.name);
        Assert.Equal("Boss：LV.2", Text("BossHPUI/Show/Name"));
        // The boss comes with escorts: five enemies in all.
        Assert.Equal(2 + 2 + 1, Enemies().Length);
        Assert.Equal("X4", Text("BossHPUI/Show/Bars"));
        boss.GetComponent<EnemyProperty>().ReduceHp(300);
        // After 300 damage the bar reads 132 out of a 204-point layer.
        Assert.Equal(132f / 204, Player.Find("BossHPUI/Show/HPBar").GetComponent<UIProgressBar>().value, 3);
        // A level-1 boss at its plain HP keeps the level's layer size of 500.
        Player.Find("BossHPUI").GetComponent<BossHPBarControl>().InitBoosBar(52, 52, boss.name, 1);
        Assert.Equal(52f / 500, Player.Find("BossHPUI/Show/HPBar").GetComponent<UIProgressBar>().value, 3);
    }

    [Fact]
    public void KillsGiveExpAndLevelsAndDropsArePickedUp()
    {
        ToStage();
        Do("touch 340 160", "wait 4", "untouch");
        // Each of the first three kills gives 20 experience: 60 of the 100 needed at level 1, so
        // the bar is 0.6 full.
        foreach (EnemyProperty e in Enemies().Take(3)) e.ReduceHp(100000);
        Assert.Equal(60, Init<CharacterProperty>().C_property.CurExp);
        Assert.Equal(0.6f, Player.Find("HUD/EXP").GetComponent<UISprite>().fillAmount, 3);
        // 30 more makes 90, and the fourth kill carries it past 100 to level 2, with the level-up
        // effect spawned.
        Hero().AddExp(30);
        Enemies().Last().ReduceHp(100000);
        Assert.Equal(2, Init<CharacterProperty>().C_property.Level);
        Assert.Equal("LV.2", Text("HUD/Level"));
        Assert.NotNull(GameObject.Find("LevelUp(Clone)"));
        Do("wait 3.5");

        Vector3 at = GameObject.Find("CharacterPrefabModel").transform.position;
        // The drop prefabs come from a small monster's EnemyAttackControl, indexed by
        // DropGoodsEnum.
        GameObject[] drops = Resources.Load<GameObject>("Enemy/MicroMonsters/MicroMonsters0").GetComponent<EnemyAttackControl>().DropGoodsUIGa;
        GameObject ticket = UnityEngine.Object.Instantiate(drops[(int)DropGoodsEnum.Ticket], at, Quaternion.identity);
        // The label shows this name in English, as the check below reads it.
        ticket.GetComponent<DropGoods>().InitGoods("森狱挑战门票", "", Color.white, DropGoodsEnum.Ticket);
        GameObject item = UnityEngine.Object.Instantiate(drops[(int)DropGoodsEnum.Equip], at, Quaternion.identity);
        Equip shoes = new Equip();
        shoes.InitEquip(EquipTypeEnum.Shoes, 5, EquipQualityEnum.White);
        item.GetComponent<DropGoods>().InitGoods("5." + shoes.EquipName, shoes.EquipSpriteIconName, Color.white, DropGoodsEnum.Equip);
        item.GetComponent<DropGoods>().dropEquip.AssignEquip(shoes);
        // Both drops lie at the hero's position, so within 0.1 seconds they are picked up into the
        // knapsack.
        Do("wait 0.1");
        Assert.Equal("Hell Challenge Ticket", ticket.GetComponentInChildren<UILabel>().text);
        Assert.Equal(1, Init<CharacterKnapsack>().GetPropValue(PropEnum.Ticket));
        Assert.Single(Init<CharacterKnapsack>().GetEquipList(EquipTypeEnum.Shoes));
        Do("wait 1");
        // A second after pickup the ticket object has been destroyed.
        Assert.True(ticket == null);
    }

    [Fact]
    public void DeathFadesShowsAnAdAndThenTheWayBackToTown()
    {
        ToStage();
        System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();
        // Log lines now go to this list, so the ad's log line can be checked.
        Debug.Sink = log.Add;
        Assert.Equal("HUDEffect (invisible)\n", Do("show HUDEffect"));
        Hero().ReduceHP(100000);
        Assert.True(Hero().Death);
        // Advertisement.Show logs Advertisement shown, so this proves an ad was shown at the
        // moment of death.
        Assert.Contains("Advertisement shown", log);
        Do("wait 0.5");
        // Half a second later the HUD effect has faded in to alpha 0.5.
        Assert.Equal("HUDEffect alpha=0.50\n", Do("show HUDEffect"));
        Do("wait 3");
        // 3.5 seconds after death the panel is not up yet; after one more second BackToTown can be
        // tapped, leading back to the town scene.
        Assert.Throws<System.ArgumentException>(() => Player.Find("DeathPanel"));
        Do("wait 1", "click BackToTown", "wait 0.5");
        Assert.Equal("GamePrepare", Application.loadedLevelName);
    }

    [Fact]
    public void KillingTheBossPassesTheStageAndDealsRewardCards()
    {
        ToStage();
        Do("touch 340 160", "wait 4", "untouch");
        foreach (EnemyProperty e in Enemies()) e.ReduceHp(100000);
        // Walking to the last limit brings the boss; Pause stops time at scale 0 and Resume
        // restores 1.
        Do("wait 3.5", "touch 340 160", "wait 4", "untouch", "click Pause");
        Assert.Equal(0, Time.timeScale);
        Do("click Resume");
        Assert.Equal(1, Time.timeScale);

        // An escort killed just before the boss is not killed a second time with it.
        Enemies().First(e => !e.IsBoss).ReduceHp(100000);
        GameObject.FindGameObjectsWithTag("BossTag").Single().GetComponent<EnemyProperty>().ReduceHp(100000);
        // With the boss dead no enemies are counted, the pass is saved and every remaining enemy
        // is dead.
        Assert.Equal(0, EnemyCreateControl.EnemtSumNumBer);
        Assert.Equal(1, PlayerPrefs.GetInt("PassLittleLevel"));
        Assert.DoesNotContain(Enemies(), e => !e.GetComponent<EnemyAI>().Death);
        Do("wait 4");
        Assert.NotNull(Player.Find("Rewards"));
        // The first advanced card costs 1 × 150 + 200 = 350 gold; with the gold drained, tapping
        // it deals nothing and its name stays empty.
        Assert.Equal("Cost " + (1 * 150 + 200) + " gold", Text("Advanced1/Cost"));
        Messenger.Broadcast("ReduceGold", 1000000);
        Do("click Advanced1");
        Assert.Equal("", Text("Advanced1/Name"));
        Do("click Common2");
        Assert.StartsWith("Gold ", Text("Common2/Name"));
        // The free common card reads Gold N, and since the purse was emptied before, the hero's
        // gold now equals N.
        Assert.Equal(int.Parse(Text("Common2/Name").Substring(5)), Init<CharacterProperty>().Gold);
        // Only one common card can be taken: the third is covered by the CommonTaken overlay.
        Assert.Equal("CommonTaken takes the tap\n", Do("click Common3"));
        Assert.Equal("", Text("Common3/Name"));
        // Twelve seconds later the rewards have closed and the game is back in town.
        Do("wait 12");
        Assert.Equal("GamePrepare", Application.loadedLevelName);
    }

    [Fact]
    public void PassingSavesProgressOnlyForwardAndOpensTheNextChapterAfterItsLastStage()
    {
        ToStage();
        PassLevelControlUI pass = GameObject.Find("LevelControl").GetComponent<PassLevelControlUI>();
        ScreenDataControl data = Init<ScreenDataControl>();
        data.atBigLevelIndex = 1; data.atLittleLevelIndex = 3;
        // The stage index is saved only when it is beyond the saved one: 3 is kept, and a later
        // pass of stage 2 leaves 3.
        pass.PassLevel();
        Assert.Equal(3, PlayerPrefs.GetInt("PassLittleLevel"));
        data.atLittleLevelIndex = 2;
        pass.PassLevel();
        Assert.Equal(3, PlayerPrefs.GetInt("PassLittleLevel"));
        // Passing the last stage of chapter 1, as RetuenLittleSize(1) gives it, opens chapter 2
        // and resets the stage progress to 0.
        data.atLittleLevelIndex = data.RetuenLittleSize(1);
        pass.PassLevel();
        Assert.Equal(2, PlayerPrefs.GetInt("PassBigLevel"));
        Assert.Equal(0, PlayerPrefs.GetInt("PassLittleLevel"));
    }
}
