/*
 * Builds the arena's menus and battle scene the way an editor would wire them, filling each
 * script's inspector fields. Register makes the shared assets (a fighter row, a player row, an
 * icon item and the other player's fighter), then registers Make as the "Arena" scene. Menus fills
 * a town arena object with a profile, five tabbed lists, ten bosses, an icon chooser and a player
 * inspector, and gives them those assets as the prefabs they clone. Register must run before Menus
 * or Make, since both read the static assets it stores. One 28-texture icon list is shared by
 * every script here that shows icons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Build;

/// <summary>The arena menus of the town and the Arena scene. Each URL field points at the arena
/// server (setting ARENA_SERVER) under "script/field", as an inspector would fill it in.</summary>
static class Arena
{
    /// <summary>
    /// The assets made by Register stay null until it runs, and Menus and Make read them.
    /// </summary>
    static GameObject fighterRow, playerRow, iconItem, fighter;
    /// <summary>
    /// Holds twenty-eight blank textures named Icon0 to Icon27, so icon index i maps to texture
    /// "Icon" + i and any index outside 0..27 has no entry.
    /// </summary>
    static readonly List<Texture2D> icons = Enumerable.Range(0, 28).Select(i => new Texture2D { name = "Icon" + i }).ToList();

    static string Server { get { return (Environment.GetEnvironmentVariable("ARENA_SERVER") ?? "http://127.0.0.1:8765").TrimEnd('/'); } }
    /// <summary>
    /// Uses the runtime type name, so an UpAndLoadData with field "UploadScorePHP" gives Server +
    /// "/UpAndLoadData/UploadScorePHP".
    /// </summary>
    static string Url(object script, string field) { return Server + "/" + script.GetType().Name + "/" + field; }

    public static void Register()
    {
        // Makes the row template that the matchup, ranking, history and boss lists all receive.
        // Its button calls ShowInforUser on the row's own ArenaDataPlayer.
        fighterRow = Engine.MakeAsset(Obj("FighterRow"));
        ArenaDataPlayer row = Add<ArenaDataPlayer>(fighterRow);
        Sprite("Back", fighterRow);
        Add<UIButton>(fighterRow).onClick.Add(Call(row, "ShowInforUser"));
        // Find needs the Back sprite made two lines above, so that Sprite call must stay before
        // this one.
        row.m_bg = fighterRow.transform.Find("Back").gameObject;
        row.m_txtLv = Label("Lv", fighterRow);
        row.m_txtname = Label("Name", fighterRow);
        row.m_txtpoits = Label("Points", fighterRow);
        row.m_txtresultDefense = Label("Result", fighterRow);
        row.m_txtRank = Label("Rank", fighterRow);
        row.m_txtbattle = Label("Battle", fighterRow);
        row.m_icon = Add<UITexture>("Icon", fighterRow);
        row.m_listIcon = icons;
        // The Fight button calls FightNow on the same row script.
        row.m_btfight = Button("Fight", fighterRow, Call(row, "FightNow")).gameObject;
        // The rank badges and the revenge and lock markers start inactive, so none shows until
        // something activates it.
        row.m_iconrank1 = Obj("Gold", fighterRow, false);
        row.m_iconrank2 = Obj("Silver", fighterRow, false);
        row.m_iconrank3 = Obj("Bronze", fighterRow, false);
        row.m_gametxtrank = Obj("RankBadge", fighterRow, false);
        row.m_btrevengeOK = Obj("Revenged", fighterRow, false);
        row.m_bosslock = Obj("Locked", fighterRow, false);

        // This is the row template for the profile's nearby list, handed over through
        // m_playertopdata below.
        playerRow = Engine.MakeAsset(Obj("PlayerRow"));
        PlayerInfor info = Add<PlayerInfor>(playerRow);
        info.m_Ranks = Label("Rank", playerRow);
        info.m_name = Label("Name", playerRow);
        info.m_Atk = Label("Atk", playerRow);
        info.m_Health = Label("Health", playerRow);

        iconItem = Engine.MakeAsset(Obj("IconItem"));
        Add<UITexture>(iconItem);
        // Each icon item's tap calls SellectIcon on that item's own IconSelect.
        Add<UIButton>(iconItem).onClick.Add(Call(Add<IconSelect>(iconItem), "SellectIcon"));

        fighter = Fighter();
        // Make runs only when the Arena scene is built, so the fighter assigned just above is
        // already set.
        Engine.RegisterScene("Arena", Make);
    }

    /// <summary>The arena panel of the town: profile, nearby list, matchup, rankings, defence
    /// history, bosses, icon choice and the player inspector.</summary>
    public static void Menus(GameObject arena, WarningWindowUI warning)
    {
        // The five panels start hidden, and the tabs' toggles switch them on.
        GameObject panels = Obj("ArenaLists", arena);
        GameObject nearby = Obj("NearbyPanel", panels, false);
        GameObject matchup = Obj("MatchupPanel", panels, false);
        GameObject ranking = Obj("RankingPanel", panels, false);
        GameObject history = Obj("HistoryPanel", panels, false);
        GameObject bosses = Obj("BossPanel", panels, false);

        UpAndLoadData profile = Add<UpAndLoadData>("ArenaProfile", arena);
        profile.m_point = Label("Points", profile.gameObject);
        profile.m_txtname = Label("Name", profile.gameObject);
        profile.m_txtlv = Label("Level", profile.gameObject);
        profile.m_txtRank = Label("Rank", profile.gameObject);
        profile.m_txtLoadinginfor = Label("LoadingInfo", profile.gameObject);
        profile.m_winrate = Label("WinRate", profile.gameObject);
        profile.m_defendwinrate = Label("DefenseRate", profile.gameObject);
        profile.m_loading = Obj("Loading", profile.gameObject, false);
        profile.m_listButtonLeft = Obj("ArenaMenu", profile.gameObject, false);
        // These fields are set by name through reflection. A name the type lacks makes GetField
        // return null, and SetValue then throws.
        foreach (string field in new[] { "GetDataUserPHP", "UploadScorePHP", "GetPointUserPHP", "GetWinrateUserPHP" })
            Set(profile, field, Url(profile, field));
        // Gets a trailing "?", for example Server + "/UpAndLoadData/RankURL?".
        profile.RankURL = Url(profile, "RankURL") + "?";
        profile.m_grid = Add<UIGrid>("NearbyGrid", nearby);
        // Points at the same object as the grid.
        profile.m_contenTopKill = profile.m_grid.transform;
        profile.m_playertopdata = playerRow;
        GameObject menu = profile.m_listButtonLeft;
        // All five tabs share toggle group 3, so turning one on turns the others off, and each
        // shows only its own panel. The nearby tab also calls User_TopPlayers.
        Tab("NearbyTab", menu, 3, nearby).GetComponent<UIButton>().onClick.Add(Call(profile, "User_TopPlayers"));
        // The arena opens on the matchup list, which reads the player's level for the fight gate.
        Tab("MatchupTab", menu, 3, matchup).startsActive = true;
        Tab("RankingTab", menu, 3, ranking);
        Tab("HistoryTab", menu, 3, history);
        Tab("BossTab", menu, 3, bosses);

        ArenaMatchUp m = Add<ArenaMatchUp>(matchup);
        m.MatchupPHP = Url(m, "MatchupPHP");
        m.m_preOtherPlayer = fighterRow;
        m.m_posGrid = Add<UIGrid>("MatchupGrid", matchup);
        m.m_btRefest = Add<UITexture>("Refresh", matchup);
        // The Refresh texture doubles as a button that calls User_Matchup.
        Add<UIButton>(m.m_btRefest.gameObject).onClick.Add(Call(m, "User_Matchup"));
        m.m_scroll = Add<UIScrollBar>("Scroll", matchup);
        m.m_colorNormar = Color.white;
        // Uses a grey at 40% brightness, set against white for normal rows.
        m.m_colorHide = new Color(0.4f, 0.4f, 0.4f);

        ArenaRankings r = Add<ArenaRankings>(ranking);
        r.GetTopPlayersPHP = Url(r, "GetTopPlayersPHP");
        r.m_playertopdata = fighterRow;
        r.m_grid = Add<UIGrid>("RankingGrid", ranking);
        r.m_contenTopKill = r.m_grid.transform;
        r.m_scroll = Add<UIScrollBar>("Scroll", ranking);

        ArenaHistorDefend h = Add<ArenaHistorDefend>(history);
        // Uses the same field name as the matchup list, but the URL path takes this type's name,
        // giving "/ArenaHistorDefend/MatchupPHP".
        h.MatchupPHP = Url(h, "MatchupPHP");
        h.m_preOtherPlayer = fighterRow;
        h.m_posGrid = Add<UIGrid>("HistoryGrid", history);
        h.m_scroll = Add<UIScrollBar>("Scroll", history);

        ArenaChalenBoss b = Add<ArenaChalenBoss>(bosses);
        b.m_preOtherPlayer = fighterRow;
        b.m_posGrid = Add<UIGrid>("BossGrid", bosses);
        // Lists ten bosses with stats that grow with their position.
        string[] names = { "Goblin King", "Bone Lord", "Ghost Queen", "Iron Troll", "Dark Sage", "Beast Khan", "Dwarf Warlord", "Frost Bear", "Mummy Pharaoh", "Dragon Lord" };
        for (int i = 0; i < names.Length; i++)
        {
            // Sets levels to 5, 10, …, 50. For Ghost Queen (i = 2), lv is 15, maxHp 2250, Atk 180,
            // def 60, AtkSpeed 0.04 and idwings 0. idwings is i / 3 in integer division, so it is
            // 0, 1, 2 for groups of three and 3 for the last boss.
            int lv = 5 * (i + 1);
            // m_listDataBoss is not null here because Build.Add fills empty lists into public
            // fields.
            b.m_listDataBoss.Add(new OtherPlayerData
            {
                name = names[i], lv = lv, Idplayer = "Boss" + (i + 1), maxHp = lv * 150, Atk = lv * 12, def = lv * 4,
                CritDamage = 0.05f, Evansion = 0.05f, hit = 0.05f, AtkSpeed = 0.02f * i, idIcon = i, idlvWeapon = lv, idwings = i / 3,
            });
        }

        ArenaIcon icon = Add<ArenaIcon>("IconChooser", arena);
        icon.m_listtextureIcon = icons;
        icon.m_objIcon = iconItem;
        icon.m_Icon = Add<UITexture>("MyIcon", icon.gameObject);
        icon.m_posGrid = Add<UIGrid>("IconGrid", Obj("IconPanel", icon.gameObject));
        // Seven icons per line lays the 28 icons out in four rows.
        icon.m_posGrid.maxPerLine = 7;
        // The grid starts hidden until something activates it, such as the ChangeIcon button's
        // OpenChooseIcon call below.
        icon.m_posGrid.gameObject.SetActive(false);
        Button("ChangeIcon", menu, Call(icon, "OpenChooseIcon"));

        ArenaInfoUser inspector = Add<ArenaInfoUser>("Inspector", arena);
        // The inspector panel starts hidden.
        inspector.panelinfo = Obj("PlayerInfo", inspector.gameObject, false);
        GameObject p = inspector.panelinfo;
        inspector.m_txtName = Label("Name", p);
        inspector.m_txtLv = Label("Lv", p);
        inspector.txtHP = Label("HP", p);
        inspector.txtDamage = Label("Damage", p);
        inspector.txtArmor = Label("Armor", p);
        inspector.txtEvasion = Label("Evasion", p);
        inspector.txtATKspped = Label("AtkSpeed", p);
        inspector.txtCrit = Label("Crit", p);
        inspector.txtHit = Label("Hit", p);
        inspector.m_txtRank = Label("Rank", p);
        inspector.m_iconrank = Add<UITexture>("RankIcon", p);
        // The three rank images are new named textures, separate from the shared icon list.
        inspector.m_imgrank1 = new Texture2D { name = "RankGold" };
        inspector.m_imgrank2 = new Texture2D { name = "RankSilver" };
        inspector.m_imgrank3 = new Texture2D { name = "RankBronze" };
        inspector.m_iconplayer = Add<UITexture>("Icon", p);
        inspector.m_listIcon = icons;
        // The preview model starts inactive. Its weapon creator and wings are both put in demo
        // mode.
        inspector.m_ModelCharacter = Obj("PreviewModel", inspector.gameObject, false);
        AICreateWeapon weapon = Add<AICreateWeapon>(inspector.m_ModelCharacter);
        weapon.m_isDemo = true;
        weapon.WeaponPosi = Obj("Hand", inspector.m_ModelCharacter).transform;
        inspector.m_character = weapon;
        // Wings adds a ShowWing and four hidden wing children under the preview model.
        inspector.m_showwings = Prefabs.Wings(inspector.m_ModelCharacter);
        inspector.m_showwings.m_isDemo = true;
    }

    /// <summary>The other player's fighter (_InitAI): its scripts on the root, the model with the
    /// damage and body animators, the HP text child.</summary>
    static GameObject Fighter()
    {
        GameObject ai = Engine.MakeAsset(Obj("_InitAI"));
        // The property first: the controller's Start reads the maximum HP it sets.
        AIProperty property = Add<AIProperty>(ai);
        // The controller, attack, effect and weapon scripts are wired to each other and to the
        // scene effects after the model is built.
        AIcontroller control = Add<AIcontroller>(ai);
        AIAttackcontroll attack = Add<AIAttackcontroll>(ai);
        AIEffect effect = Add<AIEffect>(ai);
        AICreateWeapon weapon = Add<AICreateWeapon>(ai);
        GameObject model = Obj("Model", ai);
        GameObject damage = Obj("Damage", model);
        // Uses the same layout as a hero model: the damage animator on Model/Damage and the body
        // animator on Damage/Body, which holds the hand.
        Add<Animator>(damage).runtimeAnimatorController = Prefabs.DamageController();
        Add<DamageAnimControl>(damage);
        GameObject body = Obj("Body", damage);
        Add<Animator>(body).runtimeAnimatorController = Prefabs.HeroController();
        weapon.WeaponPosi = Obj("Hand", body).transform;
        // Wings puts Wing1 to Wing4 on the root, and the next line moves them under the model.
        Prefabs.Wings(ai).m_isAI = true;
        // ToList copies the children first, because reparenting them while enumerating the
        // transform would change the collection being walked.
        foreach (Transform wing in ai.transform.Cast<Transform>().Where(t => t.name.StartsWith("Wing")).ToList()) wing.SetParent(model.transform, false);
        HPTextControl text = Add<HPTextControl>("HPText", ai);
        // Spawns HP text at the HPText object's own transform.
        text.CreatePosi = text.transform;
        text.HDTextGa = Stage.hdText;

        control.AtCharacterPrefab = model;
        // Matches the AICreatePosi position set in Make, and mirrors the hero's (-0.4, -0.5, 0).
        control.MoveRightDown = new Vector3(0.4f, -0.5f, 0);
        // Holds seven entries, as many as the Skill1 to Skill7 states of HeroController.
        control.SkillCoolingTime = new float[] { 3, 4, 6, 8, 10, 12, 15 };
        control.myC_property = property;
        control.myC_AttackControl = attack;
        property.hptextC = text;
        attack.DamageEffect = Stage.damageEffect;
        attack.BaoJiEffect = Stage.baoJi;
        attack.LevelEffect = Stage.levelUp;
        effect.AtAttackParticle = Stage.Effect("AttackEffect");
        effect.myCharacterAnim = body.GetComponent<Animator>();
        effect.myDamageCharacterAnim = damage.GetComponent<Animator>();
        return ai;
    }

    /// <summary>
    /// Makes a uGUI Text rather than an NGUI label; the end panel's texts use it.
    /// </summary>
    static UnityEngine.UI.Text Text(string name, GameObject parent, bool active = true) { return Add<UnityEngine.UI.Text>(name, parent, active); }

    static void Make()
    {
        // Cameras returns only the UI root, so the main camera it made is looked up by its name.
        GameObject ui = Cameras();
        GameObject mainCamera = GameObject.Find("Main Camera");
        GameObject effectCamera = Obj("EffectCamera", mainCamera);
        Add<Camera>(effectCamera);
        GameObject background = Obj("Background");
        CharacterControl hero = Stage.Hero(ui, mainCamera.GetComponent<Camera>(), effectCamera.GetComponent<Camera>(), background);
        // Puts the hero on the left at x = -0.4 and the other fighter's positions at x = +0.4,
        // with the two MoveLeftUp markers at -1 and +1.
        hero.CharacterCreatePosi.position = new Vector3(-0.4f, -0.5f, 0);
        hero.MoveLeftUP.position = new Vector3(-1, 0, 0);
        hero.MoveRightDown = new Vector3(-0.4f, -0.5f, 0);
        // The death panel starts hidden.
        hero.DeathReturnTown = Obj("DeathPanel", ui, false);
        Obj("MoveLeftUp_Ai").transform.position = new Vector3(1, 0, 0);
        Obj("AICreatePosi").transform.position = new Vector3(0.4f, -0.5f, 0);

        GameObject health = Obj("AIHPGUI", ui);
        AIUIHealth bar = Add<AIUIHealth>(health);
        bar.HPBar = Bar("HPBar", health);
        bar.HPBarBack = Bar("HPBarBack", health);
        bar.HPLabel = Label("HP", health);
        bar.m_ico = Add<UITexture>("Icon", health);
        bar.m_listIcon = icons;
        bar.m_txtLv = Label("Lv", health);

        SpawnAI spawn = Add<SpawnAI>("Spawner", background);
        // Makes three inactive backgrounds, Arena1 to Arena3.
        spawn.m_listBg = Many(3, i => Obj("Arena" + (i + 1), background, false)).ToList();
        // Hands the spawner the _InitAI fighter built by Register.
        spawn.m_Aiprefab = fighter;
        spawn.m_posSpawn = Obj("AISpawn", background).transform;

        GameObject control = Obj("BattleControl");
        Add<AudioSource>(control);
        BattleArenaControll battle = Add<BattleArenaControll>(control);
        ArenaGroupEnd end = Add<ArenaGroupEnd>(control);
        ArenaLoadseverResult result = Add<ArenaLoadseverResult>(control);
        // Sets three private upload URLs, for example Server +
        // "/ArenaLoadseverResult/UploadDefendPHP".
        foreach (string field in new[] { "UploadPointUserPHP", "UploadDefendPHP", "UploadRevengePHP" })
            Set(result, field, Url(result, field));
        battle.m_charControll = hero;
        battle.m_loadresult = result;
        battle.m_txtcount = Text("Countdown", ui);
        // The end panel starts hidden. Inside it, Victory, Lose and BossResult start inactive,
        // while PlayerResult and VersusBanner are active.
        battle.m_groupData = Obj("EndPanel", ui, false);
        GameObject panel = battle.m_groupData;
        battle.m_imgVictory = Obj("Victory", panel, false);
        battle.m_imgLose = Obj("Lose", panel, false);
        battle.m_paneplayerarena = Obj("PlayerResult", panel);
        battle.m_panelPlayerData = Obj("BossResult", panel, false);
        battle.m_bosspanel = Obj("VersusBanner", panel);
        // The Gold text sits inside BossResult, so it shows only when that panel does.
        battle.m_txtGold = Text("Gold", battle.m_panelPlayerData);
        end.m_listIcon = icons;
        end.m_lvPlayer = Text("PlayerLv", battle.m_paneplayerarena);
        end.m_namePlayer = Text("PlayerName", battle.m_paneplayerarena);
        end.m_pointPlayer = Text("PlayerPoints", battle.m_paneplayerarena);
        end.m_lvAi = Text("OtherLv", battle.m_paneplayerarena);
        end.m_nameAi = Text("OtherName", battle.m_paneplayerarena);
        end.m_pointsAI = Text("OtherPoints", battle.m_paneplayerarena);
        end.m_iconPlayer = Add<UnityEngine.UI.RawImage>("PlayerIcon", panel);
        end.m_IconAI = Add<UnityEngine.UI.RawImage>("OtherIcon", panel);
        // Continue calls LoadScene on the battle controller.
        Button("Continue", panel, Call(battle, "LoadScene"));
    }
}
