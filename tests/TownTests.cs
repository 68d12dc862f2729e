/*
 * Drives the running game with scripted commands through Do: waits, clicks, touches, typing,
 * dropdown picks and show queries that return text. The tests then check scene names, PlayerPrefs
 * save keys, character and knapsack state, and UI label text. Broadcasts of AddExp, AddGold and
 * ReduceGold jump progress without play. Restart followed by a wait checks what the save brings
 * back. Player.Find throws ArgumentException when an object is missing, so that throw is how a
 * test asserts something is not shown. Tests that change the save before town wait at character
 * select first.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Fresh;

public class TownTests
{
    [Fact]
    public void StartFadesThroughLoadingToCharacterSelectAndMakesTheSave()
    {
        Game();
        // The Logo scene is up after one second and CharacterSelect after three in total, which is
        // why other tests open with wait 3.
        Do("wait 1");
        Assert.Equal("Logo", Application.loadedLevelName);
        Do("wait 2");
        Assert.Equal("CharacterSelect", Application.loadedLevelName);
        // These are the values a new save writes. Guide1 turns to 1 once the first-run guide ends,
        // as the guide test shows.
        Assert.Equal(2000, Init<CharacterProperty>().Gold);
        Assert.Equal("Skill2", PlayerPrefs.GetString("Skill2IsShortcuts"));
        Assert.Equal(0, PlayerPrefs.GetInt("Guide1"));
        Assert.Equal("Yes", PlayerPrefs.GetString("OneOperation"));
    }

    [Fact]
    public void CharacterSelectSetsTheHeroTurnsThePreviewRenamesAndEntersTown()
    {
        Game();
        Do("wait 3", "click Woman");
        Assert.Equal(1, PlayerPrefs.GetInt("CharacterType"));
        // Each gender click replaces the preview with that gender's model.
        Assert.NotNull(GameObject.Find("SJS_Woman0(Clone)"));
        Do("click Man");
        Assert.Equal(AtCharacterTypeEnum.SJS_Man, Init<CharacterProperty>().CharacterType);
        Assert.NotNull(GameObject.Find("SJS_Man0(Clone)"));

        Assert.Equal("Drag turns CameraPivot to 0°\n", Do("show Drag"));
        // Dragging 100 pixels left over a tenth of a second turns the pivot away from 0°, and the
        // reverse drag below must undo it.
        Do("touch 700 300", "touch 600 300", "wait 0.1", "untouch");
        Assert.NotEqual("Drag turns CameraPivot to 0°\n", Do("show Drag"));
        // The same drag the other way turns it back by as much.
        Do("touch 600 300", "touch 700 300", "wait 0.1", "untouch");
        // IEEERemainder maps angles just under 360 to small negatives, so 359.998° becomes −0.002,
        // which rounds to 0 at two decimals.
        Assert.Equal(0, System.Math.IEEERemainder(GameObject.Find("CameraPivot").transform.eulerAngles.y, 360), 2);

        Do("type Name Alice", "click Rename");
        // The new name shows on the PlayerName label at once, while the NamePlayer key is checked
        // only after EnterTown.
        Assert.Equal("Alice", Player.Find("PlayerName").GetComponent<UILabel>().text);
        Do("click EnterTown", "wait 0.5");
        Assert.Equal("Alice", PlayerPrefs.GetString("NamePlayer"));
        Assert.Equal("GamePrepare", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("CharacterPrefabModel"));

        // The chosen gender comes back at the next start.
        Restart();
        // Nothing is clicked on the select screen this time, so the Man type can only come from
        // the save.
        Do("wait 3", "click EnterTown", "wait 0.5");
        Assert.Equal(AtCharacterTypeEnum.SJS_Man, Init<CharacterProperty>().CharacterType);
    }

    [Fact]
    public void BoughtGearWornGearGoldAndPotionsComeBackAfterARestart()
    {
        Game();
        ToTown();
        // 1000 experience lifts the hero to level 5, which the level-5 shop weapon needs and which
        // survives the restart.
        Messenger.Broadcast("AddExp", 1000);
        Do("click ShopTab", "wait 0.1", "click ShopWeaponGrid/Shop_x(Clone)", "click BuyYes", "click BuyMP");
        Do("click ProfileTab", "wait 0.1", "click WeaponGrid/Goods_X(Clone)", "click EquipButton");
        int gold = Init<CharacterProperty>().Gold;

        Restart();
        Do("wait 3");
        Assert.Equal(gold, Init<CharacterProperty>().Gold);
        Assert.Equal(5, Init<CharacterProperty>().C_property.Level);
        Assert.Equal(1, Init<CharacterKnapsack>().GetPropValue(PropEnum.MPPotion));
        // The level-5 gift weapon comes with the saved one.
        Equip weapon = Init<CharacterKnapsack>().GetEquipList(EquipTypeEnum.Weapon).Single(e => e.IsFitOut);
        Assert.Equal(weapon.EquipLevel, Init<CharacterProperty>().GetEquip(EquipTypeEnum.Weapon).EquipLevel);
    }

    [Fact]
    public void ProfileShowsLevelTypeAndStats()
    {
        Game();
        ToTown();
        Do("click ProfileTab");
        // Labels show current/max pairs, percentages with two decimals and the HPHFSD rate per
        // minute.
        Assert.Equal("Assassin Lv.1", Text("TypeAndLevel"));
        Assert.Equal("420/420", Text("ProfilePanel/HP"));
        Assert.Equal("0/100", Text("ProfilePanel/EXP"));
        Assert.Equal("45", Text("Stats/GJL"));
        Assert.Equal("4.50%", Text("Stats/BJ"));
        Assert.Equal("48 / Min", Text("Stats/HPHFSD"));
    }

    [Fact]
    public void BagListsItemsBySlotAndPotionCounts()
    {
        Game();
        Do("wait 3");
        Equip shoes = new Equip();
        shoes.InitEquip(EquipTypeEnum.Shoes, 10, EquipQualityEnum.Blue);
        // The items enter the knapsack at character select, before town is built, so the bag grids
        // must be filled from the knapsack on entry.
        Init<CharacterKnapsack>().AddEquip(shoes);
        Init<CharacterKnapsack>().SetProp(PropEnum.HPPotion, 3);
        ToTown(false);
        // Visiting Profile, Shop, Skill and Map and then waiting 4 seconds runs out the first-run
        // guide, as the guide test shows, before the bag is read.
        Do("click ProfileTab", "click ShopTab", "click SkillTab", "click MapTab", "wait 4", "click ProfileTab");
        string bag = Do("show Bag");
        // The show Bag dump indents two spaces per level and describes each item by name, level
        // and quality.
        Assert.Contains("  ShoesGrid\n    Goods_X(Clone) item: RangerShoes Lv10 Blue", bag);
        Assert.Equal("3", Text("HPPotion/Count"));
        // With zero MP potions, no MPPotion entry exists at all.
        Assert.Throws<System.ArgumentException>(() => Player.Find("MPPotion"));
    }

    [Fact]
    public void EquippingChangesStatsAndWeaponModelAndRemovingUndoesIt()
    {
        Game();
        ToTown();
        Do("click ShopTab", "wait 0.1", "click ShopWeaponGrid/Shop_x(Clone)", "click BuyYes", "click ProfileTab", "wait 0.1");
        Do("click WeaponGrid/Goods_X(Clone)", "click EquipButton");
        // At level 1 the level-5 shop weapon cannot be worn, and only the warning appears.
        Assert.Contains("Character level is insufficient", Text("WarningWindow/Content"));

        Messenger.Broadcast("AddExp", 1000);
        BaseProperty hero = Init<CharacterProperty>().C_property;
        float bare = hero.GetSecondPropertyValue(SecondPropertyEnum.GJL);
        Do("click WeaponGrid/Goods_X(Clone)");
        // The stats panel opens beside the item, not on it.
        Assert.True(Player.Find("Equip_Property_Panel").transform.position.x > Player.Find("WeaponGrid/Goods_X(Clone)").transform.position.x);
        Do("click EquipButton");
        Equip worn = Init<CharacterProperty>().GetEquip(EquipTypeEnum.Weapon);
        Assert.True(worn.IsFitOut);
        // GJL rises by fixed value 1 plus three for each whole point of fixed value 0. With values
        // 2 and 16 the gain is 16 + 3 × 2 = 22, checked to three decimals.
        Assert.Equal(bare + worn.EquipFixedPropertyValue[1] + 3 * (int)worn.EquipFixedPropertyValue[0], hero.GetSecondPropertyValue(SecondPropertyEnum.GJL), 3);
        // The label truncates the float to an int.
        Assert.Equal(((int)hero.GetSecondPropertyValue(SecondPropertyEnum.GJL)).ToString(), Text("Stats/GJL"));
        Assert.Equal("Weapon1(Clone)", GameObject.Find("CharacterPrefabModel").GetComponent<CharacterAutoReClothes>().WeaponModel.name);
        Assert.NotNull(Player.Find("WeaponSlot/Goods_X(Clone)"));

        // Tapping the worn item and the same EquipButton takes it off. The stat returns to the
        // bare value and the slot empties.
        Do("click WeaponSlot/Goods_X(Clone)", "click EquipButton");
        Assert.Equal(((int)bare).ToString(), Text("Stats/GJL"));
        Assert.Throws<System.ArgumentException>(() => Player.Find("WeaponSlot/Goods_X(Clone)"));
    }
}

public class TownShopTests
{
    [Fact]
    public void SellingAnItemPaysItsPriceAndDropsItAndItsSaveKey()
    {
        Game();
        ToTown();
        Do("click ShopTab", "wait 0.1", "click ShopJacketGrid/Shop_x(Clone)", "click BuyYes", "click ProfileTab", "wait 0.1");
        // Each slot keeps a count key such as JacketSize plus one key per item, named from the
        // slot and EquipID. Selling must drop both.
        Assert.Equal(1, PlayerPrefs.GetInt("JacketSize"));
        int gold = Init<CharacterProperty>().Gold;
        Equip item = Player.Find("JacketGrid/Goods_X(Clone)").GetComponent<Equip>();
        int price = item.SellPrice;
        Do("click JacketGrid/Goods_X(Clone)", "click Sell");
        Assert.Equal(gold + price, Init<CharacterProperty>().Gold);
        // The top bar shows the gold after the exact prefix, colon character included.
        Assert.Equal("Gold：" + (gold + price), Text("TopBar/Gold"));
        Assert.Empty(Init<CharacterKnapsack>().GetEquipList(EquipTypeEnum.Jacket));
        Assert.False(PlayerPrefs.HasKey("Jacket" + item.EquipID));
        Assert.Equal(0, PlayerPrefs.GetInt("JacketSize"));
    }

    [Fact]
    public void ShopStocksByLevelSellsAndRefusesWithoutGoldOrRoom()
    {
        Game();
        ToTown();
        Do("click ShopTab", "wait 0.1");
        Equip first = Player.Find("ShopWeaponGrid/Shop_x(Clone)").GetComponent<Equip>();
        Assert.Equal(5, first.EquipLevel);
        int stock = Player.Find("ShopWeaponGrid").transform.childCount;
        Do("click ShopWeaponGrid/Shop_x(Clone)", "click BuyYes");
        Assert.Equal(2000 - first.BuyPrice, Init<CharacterProperty>().Gold);
        Assert.Equal("Gold：" + (2000 - first.BuyPrice), Text("TopBar/Gold"));
        // Buying leaves the shop's stock unchanged.
        Assert.Equal(stock, Player.Find("ShopWeaponGrid").transform.childCount);
        Assert.Single(Init<CharacterKnapsack>().GetEquipList(EquipTypeEnum.Weapon));

        Messenger.Broadcast("AddGold", 100000);
        // Forcing the weapon bag size to 42 makes the shop refuse for lack of room, even with
        // 100000 extra gold.
        Init<CharacterKnapsack>().KnapsackAtSize[(int)EquipTypeEnum.Weapon] = 42;
        Do("click ShopWeaponGrid/Shop_x(Clone)", "click BuyYes");
        Assert.Equal("Backpack full, cleanup after purchase！", Text("WarningWindow/Content"));

        // Removing more gold than the hero holds leaves too little for any jacket.
        Messenger.Broadcast("ReduceGold", 1000000);
        Do("click ShopJacketGrid/Shop_x(Clone)", "click BuyYes");
        Assert.Equal("Not enough gold！", Text("WarningWindow/Content"));
        Assert.Empty(Init<CharacterKnapsack>().GetEquipList(EquipTypeEnum.Jacket));
    }

    [Fact]
    public void PotionsCostByLevelStopAtTenAndNeedGold()
    {
        Game();
        ToTown();
        Messenger.Broadcast("AddGold", 100000);
        Do("click ShopTab", "wait 0.1");
        Assert.Equal("Gold：250", Text("Potions/Price"));
        // Eleven taps buy only ten. 2000 + 100000 less 10 × 250 leaves 99500, and the eleventh tap
        // raises the limit warning.
        for (int i = 0; i < 11; i++) Do("click BuyHP");
        Assert.Equal(10, Init<CharacterKnapsack>().GetPropValue(PropEnum.HPPotion));
        Assert.Equal(102000 - 2500, Init<CharacterProperty>().Gold);
        Assert.Equal("The number of HP vials reaches its maximum!", Text("WarningWindow/Content"));

        Messenger.Broadcast("ReduceGold", 1000000);
        Do("click BuyMP");
        Assert.Equal("Not enough gold！", Text("WarningWindow/Content"));
        Assert.Equal(0, Init<CharacterKnapsack>().GetPropValue(PropEnum.MPPotion));
    }

    [Fact]
    public void SkillsShowLocksAreLearnedWithGoldAndGoOnShortcuts()
    {
        Game();
        Do("wait 3");
        Messenger.Broadcast("AddExp", 1000);
        // Marking the level-5 guide done keeps its dialogs off the skill screen.
        PlayerPrefs.SetInt("GuideLv5", 1);
        ToTown();
        Do("click SkillTab", "wait 0.1");
        // The lock takes the tap: it shows the unlock level and opens no menu.
        Assert.Equal("Skill4Lock takes the tap\n", Do("click Skill4"));
        // Skill4 unlocks at level 10, above the level 5 reached here.
        Assert.StartsWith("Unlock Level 10：", Text("SkillText"));
        Assert.Throws<System.ArgumentException>(() => Player.Find("Learn"));

        // Taking away 1001 gold is refused, and adding 1 back lets the purchase through with 0
        // left. So the price equals the gold held at that moment.
        Messenger.Broadcast("ReduceGold", 1001);
        Do("click Skill3", "click Learn");
        Assert.Equal("Not enough gold You can not learn skill !", Text("WarningWindow/Content"));
        Messenger.Broadcast("AddGold", 1);
        Do("click Skill3", "click Learn");
        Assert.Equal("Yes", PlayerPrefs.GetString("Skill3"));
        Assert.Equal(0, Init<CharacterProperty>().Gold);

        Do("click Skill3", "click SetShortcut", "click Shortcut1");
        // Each shortcut slot is stored as a SkillNIsShortcuts key holding the skill name, and the
        // slot shows that skill's icon.
        Assert.Equal("Skill3", PlayerPrefs.GetString("Skill1IsShortcuts"));
        Assert.Equal("SkillIcon3", Player.Find("Shortcut1").GetComponent<UISprite>().spriteName);
        // The same skill on another slot moves it there.
        Do("click Skill3", "click SetShortcut", "click Shortcut2");
        Assert.Equal("", PlayerPrefs.GetString("Skill1IsShortcuts"));
        Assert.Equal("Skill3", PlayerPrefs.GetString("Skill2IsShortcuts"));
    }

    [Fact]
    public void FirstRunGuideLeadsThroughTheTabsAndTheLevelFiveGuideThroughTheGiftWeapon()
    {
        Game();
        Do("wait 3", "click EnterTown", "wait 0.5");
        Assert.Equal("Your profile: level, stats, gear and bag.", Text("GuideDialog/Text"));
        // While the guide runs, the other tabs are disabled, and they are visited in the guide's
        // order: Profile, Shop, Skill, Map.
        Assert.False(Player.Find("ShopTab").GetComponent<UIButton>().enabled);
        Do("click ProfileTab");
        Assert.Equal("The shop sells gear and potions.", Text("GuideDialog/Text"));
        Do("click ShopTab", "click SkillTab", "click MapTab");
        // Guide1 is saved once the Map step is reached. The dialog and the disabled tabs last
        // until four more seconds pass.
        Assert.Equal(1, PlayerPrefs.GetInt("Guide1"));
        Do("wait 4");
        Assert.Throws<System.ArgumentException>(() => Player.Find("GuideDialog"));
        Assert.True(Player.Find("ShopTab").GetComponent<UIButton>().enabled);

        Messenger.Broadcast("AddExp", 1000);
        Restart();
        // Reaching level 5 and restarting starts the second guide on entering town.
        Do("wait 3", "click EnterTown", "wait 0.5");
        Assert.Equal("Level 5! A new weapon waits in your bag.", Text("GuideDialog/Text"));
        Do("click ProfileTab", "wait 0.1");
        Assert.Equal("Tap the level 5 weapon.", Text("GuideDialog/Text"));
        Do("click WeaponGrid/Goods_X(Clone)");
        Assert.Equal("Equip it.", Text("GuideDialog/Text"));
        Do("click EquipButton");
        Assert.True(Init<CharacterProperty>().GetEquip(EquipTypeEnum.Weapon).EquipLevel == 5);
        // The level-5 guide ends on the Arena tab, which saves GuideLv5 and opens its panel. The
        // tabs work normally afterward.
        Do("click ArenaTab");
        Assert.Equal(1, PlayerPrefs.GetInt("GuideLv5"));
        Assert.NotNull(Player.Find("ArenaPanel"));
        Do("click ProfileTab");
        Assert.NotNull(Player.Find("ProfilePanel"));
    }
}

public class WingTests
{
    [Fact]
    public void WingPreviewShowsEachWingAndSixOrangeItemsWearTheFourthWing()
    {
        Game();
        // At character select, the wing dropdown previews wing 2 on the woman with its item
        // requirement. Index 3 on the man puts Wing3 on him, and index 0 closes the dialog.
        Do("wait 3", "select WingDropdown 2");
        Assert.Equal("You need to equip 3 special orange items", Player.Find("WingText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.NotNull(Player.Find("SJS_Woman0(Clone)/Wing2"));
        Do("click Man", "select WingDropdown 3");
        Assert.NotNull(Player.Find("SJS_Man0(Clone)/Wing3"));
        Do("select WingDropdown 0");
        Assert.Throws<System.ArgumentException>(() => Player.Find("WingDialog"));

        Messenger.Broadcast("AddExp", 100000);
        // The bag gets one orange level-10 item per slot type, with enough experience first that
        // level is no barrier.
        foreach (EquipTypeEnum type in System.Enum.GetValues(typeof(EquipTypeEnum)))
        {
            Equip e = new Equip();
            e.InitEquip(type, 10, EquipQualityEnum.Orange);
            Init<CharacterKnapsack>().AddEquip(e);
        }
        ToTown();
        Do("click ProfileTab", "wait 0.1");
        string[] grids = { "WeaponGrid", "JacketGrid", "PantsGrid", "ShoesGrid", "WristbandGrid", "NecklaceGrid" };
        for (int i = 0; i < grids.Length; i++)
        {
            // Each orange piece worn adds one to CountWeaponOrange. Three pieces give wing 2, and
            // all six give wing 4 on the town model.
            Do("click " + grids[i] + "/Goods_X(Clone)", "click EquipButton");
            Assert.Equal(i + 1, PlayerPrefs.GetInt("CountWeaponOrange"));
            if (i == 2) Assert.Equal(2, PlayerPrefs.GetInt("IDWings"));
        }
        Assert.Equal(4, PlayerPrefs.GetInt("IDWings"));
        Assert.NotNull(Player.Find("CharacterPrefabModel/Wing4"));
        // With the orange weapon worn, the reclothing component holds the orange Weapon1 resource.
        Assert.Same(Resources.Load("CharacterModel/Weapon/Orange/Weapon1", typeof(GameObject)), Init<CharacterReClothes>().AtCharacterWeaponModel);
    }
}
