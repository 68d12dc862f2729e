/*
 * Builds the assets the stage fights use and registers the stage scene. Register first makes the
 * effects, the four drop items, the shared HP text and 24 enemy prefabs, keeping them in static
 * fields. It then registers Make as the builder for the scene named Town.StageScene. Enemy and
 * Hero read those fields, so Register must run before any enemy is built or any scene calls Hero.
 * Make lays out the camera rig, the hero from Hero (which the arena also calls), the level, pause
 * and death controls, the reward cards, the boss bar and the info list.
 */
using System.Linq;
using UnityEngine;
using static Build;
using State = UnityEngine.RuntimeAnimatorController.State;

/// <summary>The stage scene the map's fight button loads, and the prefabs it spawns.</summary>
static class Stage
{
    /// <summary>
    /// Public so other scene builders can reuse them; damageEffect goes to every enemy's attack
    /// script and to the hero's attack script.
    /// </summary>
    public static GameObject damageEffect, baoJi, levelUp, hdText;
    /// <summary>
    /// Filled only in Register: drops is handed to every enemy, and the two effect arrays to the
    /// hero's particle script.
    /// </summary>
    static GameObject[] drops, attackEffects, skillEffects;

    public static void Register()
    {
        damageEffect = Effect("DamageEffect");
        baoJi = Effect("BaoJi");
        // The critical-hit effect gets a RandomInitRotation aimed at its own transform, with Z
        // rotation enabled.
        RandomInitRotation spin = Add<RandomInitRotation>(baoJi);
        spin.objectTran = baoJi.transform;
        spin.RotaZ = true;
        // Every scale minimum and maximum is 1, so each scale range holds the single value 1.
        spin.ScaleXMin = spin.ScaleXMax = spin.ScaleYMin = spin.ScaleYMax = spin.ScaleZMin = spin.ScaleZMax = 1;
        levelUp = Effect("LevelUp");
        // Many passes indexes from 0, so these are AttackEffect0 to AttackEffect4, and the skill
        // effects below are SkillEffect0 to SkillEffect14.
        attackEffects = Many(5, i => Effect("AttackEffect" + i));
        skillEffects = Many(15, i => Effect("SkillEffect" + i));
        // One HP text asset is shared by every enemy's HPTextControl and by the hero's HUD script.
        hdText = Engine.MakeAsset(Obj("HDText"));
        Add<HPTextUI>(hdText).label = Label("Label", hdText);
        Add<DelayedDisable>(hdText);
        // The order fixes the indexes each enemy sees in DropGoodsUIGa: 0 equipment, 1 HP, 2 MP, 3
        // ticket.
        drops = new[] { "EquipDrop", "HPDrop", "MPDrop", "TicketDrop" }.Select(Drop).ToArray();
        string[] enemies = { "MicroMonsters/MicroMonsters", "Skeleton/Skeleton", "MonsterBaseTeam/MonsterBaseTeam" };
        // Paired by index with enemies: 7 + 5 + 12 gives 24 prefabs, from
        // Enemy/MicroMonsters/MicroMonsters0 up to Enemy/MonsterBaseTeam/MonsterBaseTeam11. This
        // must run after damageEffect, drops and hdText are set, because Enemy reads all three.
        int[] counts = { 7, 5, 12 };
        for (int k = 0; k < enemies.Length; k++)
            for (int i = 0; i < counts[k]; i++) Prefab("Enemy/" + enemies[k] + i, Enemy());
        // The name comes from Town, where the map's Fight button points its LoadScreen at the same
        // constant.
        Engine.RegisterScene(Town.StageScene, Make);
    }

    /// <summary>A short-lived effect: it turns itself off after a second.</summary>
    public static GameObject Effect(string name)
    {
        GameObject e = Engine.MakeAsset(Obj(name));
        Add<DelayedDisable>(e);
        return e;
    }

    /// <summary>
    /// A pickup item whose DropGoods gets a name label, an icon sprite, an Animation and a
    /// PickupEffect child; the third argument false is passed for that child.
    /// </summary>
    static GameObject Drop(string name)
    {
        GameObject d = Engine.MakeAsset(Obj(name));
        DropGoods g = Add<DropGoods>(d);
        g.GoodsName = Label("Name", d);
        g.GoodsIconSpriteName = Sprite("Icon", d);
        g.DropAnim = Add<Animation>(d);
        g.DropEffectGa = Obj("PickupEffect", d, false);
        g.playerDropEffectDelayTime = 0.2f;
        return d;
    }

    /// <summary>An enemy: the HP text child, then the damage animator child holding the body
    /// animator.</summary>
    static GameObject Enemy()
    {
        GameObject e = Obj("Enemy");
        e.tag = "EnemyTag";
        Add<EnemyAI>(e);
        EnemyAttackControl attack = Add<EnemyAttackControl>(e);
        // These four arrays run in parallel by attack index: 0 is "Attack" (reach 0.6), 1 is
        // "Skill1" (reach 0.9), and both have 0.3 animation time. AttackParticle below follows the
        // same order. The names match states in EnemyController, and the arrays must stay the same
        // length.
        attack.AttackNameStr = new[] { "Attack", "Skill1" };
        attack.AttackAnimPlayerTime = new[] { 0.3f, 0.3f };
        // Two entries that keep the enum's default value.
        attack.AttackType = new AttackTypeEnum[2];
        attack.MaxAttackDist = new[] { 0.6f, 0.9f };
        attack.DamageEffect = damageEffect;
        attack.DropGoodsUIGa = drops;
        // Made inside Enemy, so each of the 24 prefabs gets its own slash and bolt assets.
        GameObject slash = Effect("EnemySlash");
        Add<EnemyParticleInit>(slash).OffsetPist = new Vector3(0, 0, 0.3f);
        GameObject bolt = Effect("EnemyBolt");
        Add<EnemyParticleInit>(bolt).OffsetPist = new Vector3(0, 0, 0.3f);
        // The bolt's move target is a Tip child placed 0.6 ahead on Z; both effects are offset 0.3
        // on Z.
        Add<EnemyMoveAttack>(bolt).MovePosi = Obj("Tip", bolt).transform;
        bolt.transform.Find("Tip").localPosition = new Vector3(0, 0, 0.6f);
        attack.AttackParticle = new[] { slash, bolt };
        Add<EnemyProperty>(e);
        Add<EnemyAnimationList>(e);
        ShadeCreate shade = Add<ShadeCreate>(e);
        shade.Shade = Engine.MakeAsset(Obj("Shade"));
        GameObject spawnGlow = Obj("SpawnGlow", e);
        RotaInHideGa turn = Add<RotaInHideGa>(e);
        turn.ve = VecEnum.Y;
        turn.myCompare = BigOrSmallEnum.Big;
        // RotaInHideGa is given only the spawn glow to hide. ShowTarget is an empty array, not
        // null.
        turn.HideTarget = new[] { spawnGlow.transform };
        turn.ShowTarget = new Transform[0];

        HPTextControl text = Add<HPTextControl>("HPText", e);
        // The HP text is created at the position of its own HPText child.
        text.CreatePosi = text.transform;
        text.HDTextGa = hdText;
        // Each enemy gets its own HP bar asset, with its fill, back and name label wired to
        // HPBarUI.
        text.HDBarGa = Engine.MakeAsset(Obj("HPBar"));
        HPBarUI bar = Add<HPBarUI>(text.HDBarGa);
        bar.bar = Bar("Bar", text.HDBarGa);
        bar.barBack = Bar("BarBack", text.HDBarGa);
        bar.LaName = Label("Name", text.HDBarGa);

        // The hierarchy is enemy, then Damage (the shared damage controller plus
        // DamageAnimControl), then Body (the enemy's own state controller). That is the nesting
        // the summary describes.
        GameObject damage = Obj("Damage", e);
        Add<Animator>(damage).runtimeAnimatorController = Prefabs.DamageController();
        Add<DamageAnimControl>(damage);
        Add<Animator>("Body", damage).runtimeAnimatorController = EnemyController();
        return e;
    }

    static RuntimeAnimatorController EnemyController()
    {
        // Death and Run pass two more arguments (null, true) than the other states.
        RuntimeAnimatorController c = new RuntimeAnimatorController { DefaultState = "Idle" };
        c.States.Add(new State("Death", "Death", 1, null, true));
        c.States.Add(new State("Damage", "Damage", 0.4f));
        c.States.Add(new State("Skill1", "Skill1", 1));
        c.States.Add(new State("Attack", "Attack", 0.8f));
        c.States.Add(new State("Run", "Run", 1, null, true));
        return c;
    }

    static void Make()
    {
        // Cameras is expected to create the object named Main Camera, because the next line finds
        // it by name.
        GameObject ui = Cameras();
        GameObject mainCamera = GameObject.Find("Main Camera");
        GameObject moveCamera = Obj("MoveCamera");
        // The main camera is placed under MoveCamera with its local pose kept, so moving
        // MoveCamera moves the view.
        mainCamera.transform.SetParent(moveCamera.transform, false);
        CameraControl cam = Add<CameraControl>(moveCamera);
        // Seven limit points spaced 3 apart at y = -0.5: x = 0, 3, 6 and so on up to 18.
        // IsLimitMove matches them by index and is true only for the first two.
        cam.LimitPosi = Many(7, i => new Vector3(3 * i, -0.5f, 0));
        cam.IsLimitMove = new[] { true, true, false, false, false, false, false };
        // The effect camera sits under MoveCamera, so it moves with the main camera.
        GameObject effectCamera = Obj("EffectCamera", moveCamera);
        Add<Camera>(effectCamera);
        GameObject background = Obj("Background");
        Add<SM_UVScroller>(Add<Renderer>(Obj("Clouds", background)).gameObject);
        Add<LoadWeaponInLevel>(background);

        // Hero creates the spawn and bound transforms at the origin, and the stage then places
        // them. The hero spawns at (0, -0.5, 0), the upper-left bound is (-0.5, 0, 0) and the
        // lower-right bound is the vector (3, -1, 0).
        CharacterControl c = Hero(ui, mainCamera.GetComponent<Camera>(), effectCamera.GetComponent<Camera>(), background);
        c.CharacterCreatePosi.position = new Vector3(0, -0.5f, 0);
        c.MoveLeftUP.position = new Vector3(-0.5f, 0, 0);
        c.MoveRightDown = new Vector3(3, -1, 0);
        // Buttons is created inside Hero, so this lookup must come after the Hero call.
        GameObject buttons = GameObject.Find("Buttons");
        GameObject level = Obj("LevelControl");
        EnemyCreateControl spawner = Add<EnemyCreateControl>(level);
        spawner.BackTexture = Add<UITexture>("Back", Obj("BackAnchor", ui));
        PassLevelControlUI pass = Add<PassLevelControlUI>(level);
        // The pause panel gets Resume, MainMenu and Rate buttons; the Pause button itself sits in
        // the hero's button row.
        pass.m_panelPause = Obj("PausePanel", ui, false);
        Button("Pause", buttons, Call(pass, "Pause"));
        Button("Resume", pass.m_panelPause, Call(pass, "Resume"));
        Button("MainMenu", pass.m_panelPause, Call(pass, "MainMenu"));
        Button("Rate", pass.m_panelPause, Call(pass, "RateGame"));
        // The death panel's BackToTown button calls the same MainMenu method as the pause menu.
        c.DeathReturnTown = Obj("DeathPanel", ui, false);
        Button("BackToTown", c.DeathReturnTown, Call(pass, "MainMenu"));
        Rewards(pass, ui);

        GameObject boss = Obj("BossHPUI", ui);
        BossHPBarControl bar = Add<BossHPBarControl>(boss);
        bar.ShowGa = Obj("Show", boss, false);
        // The boss bar colours are red, orange (1, 0.5, 0) and green.
        bar.BarColorList = new[] { Color.red, new Color(1, 0.5f, 0), Color.green };
        bar.HPBar = Bar("HPBar", bar.ShowGa);
        bar.HPBarBack = Bar("HPBarBack", bar.ShowGa);
        bar.HPBarBackShade = Bar("HPBarBackShade", bar.ShowGa);
        bar.HPBackSprite = Sprite("Back", bar.ShowGa);
        bar.HPBackSpriteShade = Sprite("BackShade", bar.ShowGa);
        bar.HPLabel = Label("Bars", bar.ShowGa);
        bar.BossName = Label("Name", bar.ShowGa);

        InfoControl info = Add<InfoControl>("Info", ui);
        // The text list lives on the Info object itself.
        info.textL = Add<UITextList>(info.gameObject);
    }

    /// <summary>The hero's objects, shared with the arena: CharacterControl with its scripts, HUD,
    /// joystick and buttons.</summary>
    public static CharacterControl Hero(GameObject ui, Camera main, Camera effect, GameObject background)
    {
        // AudioSource, CharacterControl, the attack, particle and HUD scripts all sit on one root
        // object, and the method wires them to each other and to the UI.
        GameObject hero = Obj("CharacterControl");
        Add<AudioSource>(hero);
        CharacterControl c = Add<CharacterControl>(hero);
        CharacterAttackControl a = Add<CharacterAttackControl>(hero);
        CharacterParticlePlay p = Add<CharacterParticlePlay>(hero);
        CharacterHDTextControl hud = Add<CharacterHDTextControl>(hero);
        // Both are new root objects at the default position; callers such as Make set their
        // positions.
        c.CharacterCreatePosi = Obj("CharacterCreatePosi").transform;
        c.MoveLeftUP = Obj("MoveLeftUP").transform;
        // Seven skill cooldowns in seconds. The two potion cooldowns, 5 each, follow HP then MP,
        // the same order as the shade sprites set below.
        c.SkillCoolingTime = new float[] { 3, 4, 6, 8, 10, 12, 15 };
        c.RevocerHPAndMPCoolingTime = new float[] { 5, 5 };
        a.DamageEffect = damageEffect;
        a.BaoJiEffect = baoJi;
        a.LevelEffect = levelUp;
        p.AttackParticleS = attackEffects;
        p.SkillParticleS = skillEffects;
        p.m_cameraCharacter = main;
        p.m_cameraeffect = effect;
        p.m_colornormal = Color.white;
        p.m_colorskill = new Color(0.4f, 0.4f, 0.4f);
        p.TimeScale = 0.2f;
        p.m_timeSlow = 0.3f;
        // The dimming texture is placed under the background object that the caller passes in.
        p.m_txtBg = Add<UITexture>("BackShade", background);

        GameObject top = Obj("HUD", ui);
        hud.HPBar = Bar("HPBar", top);
        hud.HPBarBack = Bar("HPBarBack", top);
        hud.MPBar = Bar("MPBar", top);
        hud.MPBarBack = Bar("MPBarBack", top);
        hud.EXPSprite = Sprite("EXP", top);
        hud.LevelLabel = Label("Level", top);
        hud.HPLabel = Label("HP", top);
        hud.MPLabel = Label("MP", top);
        hud.HDTextGa = hdText;
        hud.m_imgicon = Add<UITexture>("Portrait", top);
        c.HUDEffect = Sprite("HUDEffect", top);
        // The HUD flash sprite starts fully transparent (alpha 0); a TweenAlpha and a UIPlayTween
        // are added beside it.
        c.HUDEffect.color = new Color(0, 0, 0, 0);
        Add<TweenAlpha>(c.HUDEffect.gameObject);
        Add<UIPlayTween>(c.HUDEffect.gameObject);

        GameObject joystick = Obj("Joystick", ui);
        // The joystick sits at (-450, -200) in UI space, and the stick and the controller keep
        // references to each other.
        joystick.transform.localPosition = new Vector3(-450, -200, 0);
        JoystackControlUI stick = Add<JoystackControlUI>("Stick", joystick);
        stick.m_controll = c;
        c.myJoystack = stick;

        GameObject buttons = Obj("Buttons", ui);
        // Attack is held: one call goes on press and another on release. The skills and potions
        // are plain buttons.
        Hold("Attack", buttons, Call(c, "AttackTrueUI"), Call(c, "AttackFalseUI"));
        // Skill1 to Skill3 call Skill1TrueUI to Skill3TrueUI. The icon and shade arrays below keep
        // the same index order.
        UIButton[] skills = Many(3, i => Button("Skill" + (i + 1), buttons, Call(c, "Skill" + (i + 1) + "TrueUI")));
        hud.ShortcutsSkillIcon = skills.Select(b => b.GetComponent<UISprite>()).ToArray();
        c.SkillCoolingShadeUI = skills.Select(b => Sprite("Shade", b.gameObject)).ToArray();
        UIButton hp = Button("HPPotion", buttons, Call(c, "HPRevocer"));
        UIButton mp = Button("MPPotion", buttons, Call(c, "MPRevocer"));
        hud.HPCountLabel = Label("Count", hp.gameObject);
        hud.MPCountLabel = Label("Count", mp.gameObject);
        c.RevocerHPAndMPCoolingShadeUI = new[] { Sprite("Shade", hp.gameObject), Sprite("Shade", mp.gameObject) };
        // The potion shades start with fillAmount 0.
        foreach (UISprite shade in c.RevocerHPAndMPCoolingShadeUI) shade.fillAmount = 0;
        Button("Auto", buttons, Call(c, "AutoAttack"));
        // The Auto button toggles through AutoAttack, and the AutoOn label and the icon are passed
        // false.
        c.m_notificationAutoAtk = Label("AutoOn", buttons, "Auto fight", false).gameObject;
        c.m_imgAuto = Add<UITexture>("AutoIcon", buttons, false);
        return c;
    }

    static void Rewards(PassLevelControlUI pass, GameObject ui)
    {
        // The reward card screen waits 1 before showing, holds a 10 countdown shown in the Time
        // label, and uses 0.5 for SlowSpeedTimeS.
        pass.FanPaiGa = Obj("Rewards", ui);
        Add<UIPlayTween>(pass.FanPaiGa);
        pass.FanPaiDelayTime = 1;
        pass.SurplusTime = 10;
        pass.SlowSpeedTimeS = 0.5f;
        pass.SurplusTimeLabel = Label("Time", pass.FanPaiGa);
        GameObject commons = Obj("CommonCards", pass.FanPaiGa), advanced = Obj("AdvancedCards", pass.FanPaiGa);
        // Four common and four advanced cards call Common1 to Common4 and Advanced1 to Advanced4.
        // The name labels, and the cost labels of the advanced cards, follow the same index order.
        pass.CommonGoodsIcon = Many(4, i => Button("Common" + (i + 1), commons, Call(pass, "Common" + (i + 1))).GetComponent<UISprite>());
        pass.CommonGoodsName = pass.CommonGoodsIcon.Select(s => Label("Name", s.gameObject)).ToArray();
        pass.AdvancedGoodsIcon = Many(4, i => Button("Advanced" + (i + 1), advanced, Call(pass, "Advanced" + (i + 1))).GetComponent<UISprite>());
        pass.AdvancedGoodsName = pass.AdvancedGoodsIcon.Select(s => Label("Name", s.gameObject)).ToArray();
        pass.AdvancedGoldLab = pass.AdvancedGoodsIcon.Select(s => Label("Cost", s.gameObject)).ToArray();
        // The default common card's UIPlayTween sits on the first common card.
        pass.DefaultCommonPai = Add<UIPlayTween>(pass.CommonGoodsIcon[0].gameObject);
        // A row's shade covers its cards once one is taken.
        pass.BoxCollideShadeCommon = Cover(Sprite("CommonTaken", pass.FanPaiGa, "", false), commons, 1).gameObject;
        pass.BoxCollideShadeAdvanced = Cover(Sprite("AdvancedTaken", pass.FanPaiGa, "", false), advanced, 1).gameObject;
        // The ReturnTown button calls the same MainMenu method as the pause and death panels.
        pass.ReturnTownGa = Button("ReturnTown", pass.FanPaiGa, Call(pass, "MainMenu")).gameObject;
    }
}
