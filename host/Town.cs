/*
 * Registers the town scene GamePrepare. Make builds a warning window, a top bar with the gold
 * label, and five panels, each tied to a tab, then hands them to helpers for the profile, bag,
 * shop, skills, map and arena. Bag returns the equip button and the weapon grid, which only Guides
 * uses, so Guides runs last. Slots sets one order that the worn slots, bag grids, shop grids and
 * shop scroll bars all share.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Build;

/// <summary>The town (GamePrepare): profile and bag, shop, skills, map, guides.</summary>
static class Town
{
    /// <summary>
    /// Also used by Stage.Register and by the Fight button's LoadScreen.
    /// </summary>
    public const string StageScene = "GameScreen";
    /// <summary>
    /// Index 0 is Weapon through index 5 Necklace; every array built from it is unpacked in this
    /// order.
    /// </summary>
    static readonly string[] Slots = { "Weapon", "Jacket", "Pants", "Shoes", "Wristband", "Necklace" };

    public static void Register() { Engine.RegisterScene("GamePrepare", Make); }

    static void Make()
    {
        GameObject ui = Cameras();
        WarningWindowUI warning = Add<WarningWindowUI>("WarningWindow", ui);
        warning.Title = Label("Title", warning.gameObject);
        warning.Content = Label("Content", warning.gameObject);
        Button("WarningOK", warning.gameObject, Call(warning, "HideWindow"));
        // The warning window is placed at x = 10000, away from the view, instead of being passed
        // false like the panels.
        warning.transform.localPosition = new Vector3(10000, 0, 0);

        GameObject control = Obj("ControlScript", ui);
        GameObject top = Obj("TopBar", ui);
        // The gold label goes to Shop, where the buy window gets it.
        UILabel gold = Label("Gold", top);

        GameObject profile = Obj("ProfilePanel", ui, false);
        GameObject shop = Obj("ShopPanel", ui, false);
        GameObject skills = Obj("SkillPanel", ui, false);
        GameObject map = Obj("MapPanel", ui, false);
        GameObject arena = Obj("ArenaPanel", ui, false);
        // Each tab passes 2 and the panel it belongs to; the five tabs feed the guides in this
        // order.
        UIToggle profileTab = Tab("ProfileTab", top, 2, profile);
        UIToggle shopTab = Tab("ShopTab", top, 2, shop);
        UIToggle skillTab = Tab("SkillTab", top, 2, skills);
        UIToggle mapTab = Tab("MapTab", top, 2, map);
        UIToggle arenaTab = Tab("ArenaTab", top, 2, arena);

        CharacterPanelUI panel = Profile(profile);
        Transform weaponGrid;
        UISprite equipButton = Bag(control, profile, panel, warning, ui, out weaponGrid);
        Shop(control, shop, ui, warning, gold);
        Skills(skills, warning);
        Map(map, warning);
        Arena.Menus(arena, warning);
        // Guides needs the weapon grid and equip button from Bag, and every tab.
        Guides(ui, top, profile, arena, weaponGrid, equipButton, profileTab, shopTab, skillTab, mapTab, arenaTab);
    }

    /// <summary>
    /// Wires the profile script to its header labels, the exp bar and the stat labels under a Stats
    /// child.
    /// </summary>
    static CharacterPanelUI Profile(GameObject profile)
    {
        CharacterPanelUI p = Add<CharacterPanelUI>(profile);
        p.CharacterLogo = Sprite("Logo", profile);
        p.CharacterTypeAndLevelLabel = Label("TypeAndLevel", profile);
        p.HPLabel = Label("HP", profile);
        p.MPLabel = Label("MP", profile);
        p.EXPLabel = Label("EXP", profile);
        p.ExpBar = Bar("ExpBar", profile);
        GameObject stats = Obj("Stats", profile);
        p.MightLabel = Label("Might", stats);
        p.WitLabel = Label("Wit", stats);
        p.NimblenessLabel = Label("Nimbleness", stats);
        p.ConsituionLabel = Label("Consituion", stats);
        p.WillpowerLabel = Label("Willpower", stats);
        p.BJLabel = Label("BJ", stats);
        p.HBLabel = Label("HB", stats);
        p.MZLabel = Label("MZ", stats);
        p.GJLLabel = Label("GJL", stats);
        p.FYLLabel = Label("FYL", stats);
        p.PTGJSDLabel = Label("PTGJSD", stats);
        p.YDSDLabel = Label("YDSD", stats);
        p.HPHFSDLabel = Label("HPHFSD", stats);
        p.MPHFSDLabel = Label("MPHFSD", stats);
        return p;
    }

    /// <summary>The bag, the worn slots and the item panel; gives the weapon grid and the equip button.</summary>
    static UISprite Bag(GameObject control, GameObject profile, CharacterPanelUI panel, WarningWindowUI warning, GameObject ui, out Transform weaponGrid)
    {
        EquipFitOutUI worn = Add<EquipFitOutUI>(control);
        GameObject wornSlots = Obj("Worn", profile);
        // Six slot objects named WeaponSlot to NecklaceSlot, assigned by Slots index.
        Transform[] slots = Slots.Select(s => Obj(s + "Slot", wornSlots).transform).ToArray();
        worn.WeaponPosi = slots[0]; worn.JacketPosi = slots[1]; worn.PantsPosi = slots[2];
        worn.ShoesPosi = slots[3]; worn.WristbandPosi = slots[4]; worn.NecklacePosi = slots[5];
        // Worn items and bag items use the same KnapsackItem prefab.
        worn.Goods_X = Prefabs.KnapsackItem;

        KnapsackGoodsCreate bag = Add<KnapsackGoodsCreate>(control);
        bag.Goods_X = Prefabs.KnapsackItem;
        GameObject bagPanel = Obj("Bag", profile);
        // Six grids, WeaponGrid to NecklaceGrid, assigned by Slots index. The weapon grid also
        // goes out for the level 5 guide.
        GameObject[] grids = Slots.Select(s => Grid(s + "Grid", bagPanel)).ToArray();
        bag.WeaponGrid = grids[0]; bag.JacketGrid = grids[1]; bag.PantsGrid = grids[2];
        bag.ShoesGrid = grids[3]; bag.WristbandGrid = grids[4]; bag.NecklaceGrid = grids[5];
        weaponGrid = grids[0].transform;
        string[] props = { "HPPotion", "MPPotion", "Ticket" };
        for (int i = 0; i < props.Length; i++)
        {
            // PropGa and PropLa are written by index, so both must already exist with at least
            // three entries: 0 HP potion, 1 MP potion, 2 ticket.
            bag.PropGa[i] = Sprite(props[i], bagPanel, props[i]).gameObject;
            bag.PropLa[i] = Label("Count", bag.PropGa[i]);
        }

        // The item panel sits under the UI root, not under the profile, and gets the profile
        // script, the warning window and the root transform.
        GameObject info = Obj("Equip_Property_Panel", ui);
        EquipPropertyPanelUI p = Add<EquipPropertyPanelUI>(info);
        p.myC_PanelUI = panel;
        p.WarningWindow = warning;
        p.myUIRoot = ui.transform;
        p.Back = Sprite("Back", info);
        p.HideBack = Add<BoxCollider>(info);
        p.EquipName = Label("Name", info);
        p.EquipType = Label("Type", info);
        p.NeedLevel = Label("NeedLevel", info);
        p.Icon = Sprite("Icon", info);
        p.IconBack = Sprite("IconBack", info);
        p.SellPriceUI = Label("SellPrice", info);
        p.FixedPropertyTitle = Label("FixedTitle", info, "Basic attributes");
        p.FixedPropertyValue = Label("Fixed", info);
        p.SecondPropertyTitle = Label("SecondTitle", info, "Extra attributes");
        // The extra value label is a child of its title, not of the panel.
        p.SecondPropertyValue = Label("Second", p.SecondPropertyTitle.gameObject);
        p.Explain = Label("Explain", info, "The weapon is shown in the hero's hand.");
        p.SellGa = Button("Sell", info, Call(p, "SaleEquip")).gameObject;
        UIButton equip = Button("EquipButton", info, Call(p, "FitOutIsPutEquip"));
        p.FitOutLabel = Label("Label", equip.gameObject);
        Button("Close", info, Call(p, "HideEquipPropertyPanel"));
        // The guide targets the equip button by its sprite.
        return equip.GetComponent<UISprite>();
    }

    static GameObject Grid(string name, GameObject parent)
    {
        GameObject grid = Obj(name, parent);
        // Each grid puts at most 6 items on a row.
        Add<UIGrid>(grid).maxPerLine = 6;
        return grid;
    }

    static void Shop(GameObject control, GameObject shop, GameObject ui, WarningWindowUI warning, UILabel gold)
    {
        ShopGoodsCreate s = Add<ShopGoodsCreate>(control);
        s.Shop_x = Prefabs.ShopItem;
        // The shop grids are named ShopWeaponGrid and so on, and the scroll bars WeaponScroll and
        // so on, both in Slots order.
        GameObject[] grids = Slots.Select(n => Grid("Shop" + n + "Grid", shop)).ToArray();
        s.WeaponGrid = grids[0]; s.JacketGrid = grids[1]; s.PantsGrid = grids[2];
        s.ShoesGrid = grids[3]; s.WristbandGrid = grids[4]; s.NecklaceGrid = grids[5];
        UIScrollBar[] bars = Slots.Select(n => Add<UIScrollBar>(n + "Scroll", shop)).ToArray();
        s.WeaponGridScroll = bars[0]; s.JacketGridScroll = bars[1]; s.PantsGridScroll = bars[2];
        s.ShoesGridScroll = bars[3]; s.WristbandGridScroll = bars[4]; s.NecklaceGridScroll = bars[5];
        s.m_Notifications = Obj("Notifications", shop, false);
        s.m_txtNovideo = Obj("NoVideo", shop, false);

        // Beside the warning window, never deactivated: its gold listener lives while the town does.
        BuyWindowUI buy = Add<BuyWindowUI>("Buy_Window", ui);
        buy.CharacterGoldUI = gold;
        buy.Content = Label("Content", buy.gameObject);
        buy.WarningWindow = warning;
        Button("BuyYes", buy.gameObject, Call(buy, "ButtonEquipYes"));
        Button("BuyNo", buy.gameObject, Call(buy, "ButtonNo"));

        // Potions buys HP and MP through two buttons, shows the price and reports through the
        // warning window.
        BuyPotionUI potions = Add<BuyPotionUI>("Potions", shop);
        potions.Golds = Label("Price", potions.gameObject);
        potions.WarningWindow = warning;
        Button("BuyHP", potions.gameObject, Call(potions, "BuyHPPotion"));
        Button("BuyMP", potions.gameObject, Call(potions, "BuyMPPotion"));
    }

    static void Skills(GameObject panel, WarningWindowUI warning)
    {
        SkillStudyControlUI s = Add<SkillStudyControlUI>(panel);
        s.WarningWindow = warning;
        s.MenuGa = Obj("SkillMenu", panel);
        // Seven skill icons, Skill1 to Skill7. The lock, glow and click handlers below all follow
        // this index plus one.
        s.SkillGa = Many(7, i => Sprite("Skill" + (i + 1), panel));
        // A locked skill's lock covers its icon: a tap shows the unlock level and opens no menu.
        s.SkillLockGa = Many(7, i => Cover(Button("Skill" + (i + 1) + "Lock", panel, Call(s, "OnClickSkill" + (i + 1))).GetComponent<UISprite>(), s.SkillGa[i].gameObject, 20).gameObject);
        // A tap on the icon and a tap on its lock both call the same OnClickSkill method for that
        // index.
        for (int i = 0; i < 7; i++)
        {
            UIButton b = Add<UIButton>(s.SkillGa[i].gameObject);
            b.onClick.Add(Call(s, "OnClickSkill" + (i + 1)));
        }
        s.SkillOuterGlow = Many(7, i => Obj("Glow" + (i + 1), s.SkillGa[i].gameObject, false));
        // The menu holds Learn, SetShortcut, a Learned label and a close button.
        s.LrarnButton = Button("Learn", s.MenuGa, Call(s, "LearnSkillButton")).gameObject;
        s.ShortcutsButton = Button("SetShortcut", s.MenuGa, Call(s, "ClickPlaceSkillIcon")).gameObject;
        s.IsLearnSkillTab = Label("Learned", s.MenuGa, "Learned").gameObject;
        Button("CloseMenu", s.MenuGa, Call(s, "HideMenu"));
        s.SkillLab = Label("SkillText", panel);
        GameObject place = Obj("Shortcuts", panel);
        s.PlaceSkillGa = Sprite("ShortcutBar", place);
        // The cover lies over the slots (the script sets its depth: 17 above them, 12 below them
        // while a skill is being placed).
        s.PlaceBoxCollideUI = Cover(Sprite("ShortcutCover", place), place, 17);
        s.PlaceSkillIcon = Many(3, i => Button("Shortcut" + (i + 1), place, Call(s, "SaveShortcutsSkill" + (i + 1))).GetComponent<UISprite>());
        // Depth 14 falls between the cover's two depths, 12 and 17, so the slots are hidden while
        // the cover is at 17 and can be tapped at 12.
        foreach (UISprite slot in s.PlaceSkillIcon) slot.depth = 14;
        // Each shortcut slot has its own Glow child; slot taps call SaveShortcutsSkill1 to
        // SaveShortcutsSkill3.
        s.PlaceSkillOutGlowGa = Many(3, i => Obj("Glow", s.PlaceSkillIcon[i].gameObject, false));
        s.OnClickShortcutsSkillTab = Label("ChooseShortcut", panel, "Choose a shortcut slot").gameObject;
        s.SkillExplain = Label("ShortcutExplain", panel, "The skill goes into the slot you tap").gameObject;
    }

    static void Map(GameObject panel, WarningWindowUI warning)
    {
        MapControlUI m = Add<MapControlUI>(panel);
        m.WarningWindow = warning;
        m.LevelBack1 = Obj("Chapters", panel);
        m.LevelBack2 = Obj("Stages", panel, false);
        // Chapters use the first seven letters, A to G; stages use all nine, A to I. For example,
        // chapter 3 calls OnClickBigLevelC.
        string[] letters = { "A", "B", "C", "D", "E", "F", "G", "H", "I" };
        m.MapForms = Many(7, i =>
        {
            UIButton chapter = Button("Chapter" + (i + 1), m.LevelBack1, Call(m, "OnClickBigLevel" + letters[i]));
            // MapForms holds the "Locked" label covering each chapter button, not the buttons
            // themselves.
            return Cover(Label("Chapter" + (i + 1) + "Locked", m.LevelBack1, "Locked"), chapter.gameObject, 1).gameObject;
        });
        // Each of the nine stage backs holds an unlocked button, a locked sprite and a New label
        // on the button. All nine buttons are then turned off.
        m.CombatIconBack = Many(9, i => Sprite("StageBack" + (i + 1), m.LevelBack2, "", false).gameObject);
        m.CombatIconOn = Many(9, i => Button("Stage" + (i + 1), m.CombatIconBack[i], Call(m, "OnClickLittleLevel" + letters[i])).gameObject);
        m.CombatIconOff = Many(9, i => Sprite("Stage" + (i + 1) + "Locked", m.CombatIconBack[i], "", false).gameObject);
        m.CombatNewLabel = Many(9, i => Label("New", m.CombatIconOn[i]));
        foreach (GameObject g in m.CombatIconOn) g.SetActive(false);
        // Stages back to the chapter list through OnClickCombatIcon.
        Button("BackToChapters", m.LevelBack2, Call(m, "OnClickCombatIcon"));

        m.LoadLevelWindow = Obj("LoadLevelWindow", panel, false);
        m.WindowLoadLevelLab = Label("Stage", m.LoadLevelWindow);
        m.WindowUnlockLevelLab = Label("Unlock", m.LoadLevelWindow);
        m.WindowModelLab = Label("Difficulty", m.LoadLevelWindow);
        Button("RankUp", m.LoadLevelWindow, Call(m, "UpRankLevel"));
        Button("RankDown", m.LoadLevelWindow, Call(m, "DownRankLevel"));
        // The Fight button calls LoadLevel and carries a LoadScreen aimed at the stage scene.
        m.WindowFightGa = Button("Fight", m.LoadLevelWindow, Call(m, "LoadLevel")).gameObject;
        Add<LoadScreen>(m.WindowFightGa).ScreenName = StageScene;
        m.WindowLevelChaGa = Label("LevelTooLow", m.LoadLevelWindow, "Your level is too low").gameObject;
        m.SenYuExplainGa = Label("HellCost", m.LoadLevelWindow, "Hell costs 5 tickets").gameObject;
        Button("CloseWindow", m.LoadLevelWindow, Call(m, "LoadLevelWindowHide"));
    }

    static Step Step(UISprite target, string info, Transform dialogAt)
    {
        // Each step starts with an empty show list, so callers can add objects to it, as the level
        // 5 guide does.
        return new Step { target = target, info = info, m_listObjshow = new List<GameObject>(), m_posDialog = dialogAt };
    }

    static void Guides(GameObject ui, GameObject top, GameObject profile, GameObject arena, Transform weaponGrid, UISprite equipButton, UIToggle profileTab, UIToggle shopTab, UIToggle skillTab, UIToggle mapTab, UIToggle arenaTab)
    {
        UIToggle[] tabs = { profileTab, shopTab, skillTab, mapTab, arenaTab };
        // Both guides share this dialog, its text label, the dialog position and the portrait.
        GameObject dialog = Obj("GuideDialog", ui, false);
        UILabel text = Label("Text", dialog);
        Transform dialogAt = Obj("DialogPosi", ui).transform;
        UISprite portrait = Sprite("GuidePortrait", top);

        // The first guide locks the tabs by colour (0.3 grey against white) and walks four steps,
        // one for each of the first four tabs.
        GuildeControll first = Add<GuildeControll>("Guide", ui, false);
        first.m_listButton = tabs.Select(t => t.GetComponent<UIButton>()).ToArray();
        first.m_listtogle = tabs;
        first.m_listSpriter = tabs.Select(t => t.GetComponent<UISprite>()).ToArray();
        first.m_colorhide = new Color(0.3f, 0.3f, 0.3f);
        first.Colorshow = Color.white;
        first.m_txtguide = text;
        first.m_dialog = dialog;
        first.m_togleProfile = profileTab;
        first.m_hand = Obj("Hand", first.gameObject);
        first.m_posDialomap = dialogAt;
        first.m_imgproflie = portrait;
        first.textEndGuide = "Now pick a stage on the map and fight!";
        first.m_listStep = new List<Step>
        {
            Step(profileTab.GetComponent<UISprite>(), "Your profile: level, stats, gear and bag.", dialogAt),
            Step(shopTab.GetComponent<UISprite>(), "The shop sells gear and potions.", dialogAt),
            Step(skillTab.GetComponent<UISprite>(), "Learn skills and put them on your shortcuts.", dialogAt),
            Step(mapTab.GetComponent<UISprite>(), "The map leads to the stages.", dialogAt),
        };
        // Profile, shop and skill taps advance the guide, and the map tap ends it. These handlers
        // are added to the tabs' existing onClick lists.
        profileTab.GetComponent<UIButton>().onClick.Add(Call(first, "SHowNextTartget"));
        shopTab.GetComponent<UIButton>().onClick.Add(Call(first, "SHowNextTartget"));
        skillTab.GetComponent<UIButton>().onClick.Add(Call(first, "SHowNextTartget"));
        mapTab.GetComponent<UIButton>().onClick.Add(Call(first, "EndGuide"));

        // The level 5 guide reuses the first guide's button and sprite lists and hide colour.
        GuideControllLv5 lv5 = Add<GuideControllLv5>("GuideLv5", ui, false);
        lv5.m_listButton = first.m_listButton;
        lv5.m_listtogle = tabs;
        lv5.m_listSpriter = first.m_listSpriter;
        lv5.m_colorhide = first.m_colorhide;
        lv5.Colorshow = Color.white;
        lv5.m_txtguide = text;
        lv5.m_dialog = dialog;
        lv5.m_dialogend = Label("GuideEnd", ui, "The arena is open: fight other players!", false).gameObject;
        lv5.m_togleProfile = profileTab;
        lv5.m_togleprofile = profileTab;
        lv5.m_toglemap = mapTab;
        lv5.m_togArena = arenaTab;
        lv5.m_hand = Obj("Hand", lv5.gameObject);
        lv5.m_posDialArena = dialogAt;
        lv5.m_imgproflie = portrait;
        lv5.m_girdWeapon = weaponGrid;
        lv5.m_profile = profile;
        lv5.Arenagroup = arena;
        lv5.m_listStep = new List<Step>
        {
            Step(profileTab.GetComponent<UISprite>(), "Level 5! A new weapon waits in your bag.", dialogAt),
            Step(null, "Tap the level 5 weapon.", dialogAt),
            Step(equipButton, "Equip it.", dialogAt),
            Step(arenaTab.GetComponent<UISprite>(), "Now the arena is open.", dialogAt),
        };
        // The tabs are locked during the guide: finishing the first step opens the profile.
        lv5.m_listStep[0].m_listObjshow.Add(profile);
        // The profile tab now also carries the first guide's handler, so one tap calls both
        // SHowNextTartget methods.
        profileTab.GetComponent<UIButton>().onClick.Add(Call(lv5, "SHowNextTartget"));
        equipButton.GetComponent<UIButton>().onClick.Add(Call(lv5, "SHowNextTartget"));
        arenaTab.GetComponent<UIButton>().onClick.Add(Call(lv5, "EndGuide"));

        // The manager holds both guides, the map, arena and profile tabs and the shared dialog.
        Guildemanager manager = Add<Guildemanager>("GuideManager", ui);
        manager.m_guidelv1 = first;
        manager.m_guidelv5 = lv5;
        manager.m_toglearena = arenaTab;
        manager.m_toglemap = mapTab;
        manager.togleprofile = profileTab;
        manager.m_dialog = dialog;
    }
}
