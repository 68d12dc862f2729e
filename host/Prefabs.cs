/*
 * Builds the shared assets that scenes clone. Register makes _InitCharacter with its scripts,
 * registers hero and weapon prefabs under resource paths, and makes the knapsack and shop item
 * templates. Hero models and the arena fighter share one layout, built here with DamageController
 * and HeroController: a damage animator on a Damage child and a body animator on its Body child
 * holding the hand. Wings is used by Hero and by the arena.
 */
using System;
using System.Linq;
using UnityEngine;
using static Build;
using State = UnityEngine.RuntimeAnimatorController.State;

/// <summary>The prefabs and animator controllers the editor would have saved as assets.</summary>
static class Prefabs
{
    /// <summary>
    /// These stay null until Register runs.
    /// </summary>
    public static GameObject InitCharacter, KnapsackItem, ShopItem;

    public static void Register()
    {
        InitCharacter = Engine.MakeAsset(Obj("_InitCharacter"));
        // CharacterProperty first: the others read the saved character type it loads.
        Add<CharacterProperty>(InitCharacter);
        Add<CharacterKnapsack>(InitCharacter);
        Add<CharacterReClothes>(InitCharacter);
        Add<ScreenDataControl>(InitCharacter);
        Add<ManageSaveData>(InitCharacter);
        Add<MessengerHelper>(InitCharacter);
        Add<UnityAdsControll>(InitCharacter);

        foreach (AtCharacterTypeEnum type in Enum.GetValues(typeof(AtCharacterTypeEnum)))
            for (int i = 0; i < 2; i++) Prefab("CharacterModel/" + type + "/" + type + i, Hero());
        // Registers seventeen common weapons numbered 0 to 16 and eight orange weapons numbered 1
        // to 8.
        for (int i = 0; i <= 16; i++) Prefab("CharacterModel/Weapon/Common/Weapon" + i, Weapon());
        for (int i = 1; i <= 8; i++) Prefab("CharacterModel/Weapon/Orange/Weapon" + i, Weapon());

        KnapsackItem = Engine.MakeAsset(Obj("Goods_X"));
        Add<Equip>(KnapsackItem);
        KnapsackGoodsShowUI show = Add<KnapsackGoodsShowUI>(KnapsackItem);
        show.Back = Sprite("Back", KnapsackItem);
        show.Icon = Sprite("Icon", KnapsackItem);
        // FixOut starts hidden, with sprite name "FixOut".
        show.FixOut = Sprite("FixOut", KnapsackItem, "FixOut", false);
        Add<UIButton>(KnapsackItem).onClick.Add(Call(show, "ShowProperty"));

        ShopItem = Engine.MakeAsset(Obj("Shop_x"));
        ShopGoodsShowUI shop = Add<ShopGoodsShowUI>(ShopItem);
        shop.Icon = Sprite("Icon", ShopItem);
        shop.Lv = Label("Lv", ShopItem);
        shop.Gold = Label("Gold", ShopItem);
        shop.Name = Label("Name", ShopItem);
        Add<UIButton>(ShopItem).onClick.Add(Call(shop, "BuyEquipGoods"));
    }

    /// <summary>A weapon model whose glow shows while the hero fights.</summary>
    static GameObject Weapon()
    {
        GameObject weapon = Obj("Weapon");
        // Adds the glow as a child of the weapon.
        Add<CheckEffectWeapon>(weapon).m_effect = Obj("Glow", weapon);
        return weapon;
    }

    /// <summary>A hero model: the damage animator on a child, the body animator on a grandchild
    /// holding the weapon hand, four wings.</summary>
    static GameObject Hero()
    {
        GameObject hero = Obj("Hero");
        GameObject damage = Obj("Damage", hero);
        Add<Animator>(damage).runtimeAnimatorController = DamageController();
        Add<DamageAnimControl>(damage);
        GameObject body = Obj("Body", damage);
        Add<Animator>(body).runtimeAnimatorController = HeroController();
        AnimationsClipList clips = Add<AnimationsClipList>(body);
        // Gives each clip list one empty clip. The lists exist because Build.Add filled them.
        foreach (var list in new[] { clips.m_listClipAttack, clips.m_listClipDeath, clips.m_listClipHitdamge, clips.m_listClipIdle, clips.m_listClipRun, clips.m_listClipRunAttack })
            list.Add(new AnimationClip());
        CharacterAutoReClothes clothes = Add<CharacterAutoReClothes>(hero);
        clothes.WeaponPosi = Obj("Hand", body).transform;
        clothes.m_skillPos = Obj("SkillPos", hero).transform;
        clothes.HairModel = Add<SkinnedMeshRenderer>("Hair", hero);
        // Sets one new Mesh as both the MeshPrefab's mesh and the hair renderer's shared mesh.
        Add<MeshPrefab>(clothes.HairModel.gameObject).mesh = clothes.HairModel.sharedMesh = new Mesh();
        Wings(hero);
        return hero;
    }

    /// <summary>Four hidden wings on a model, shown by its ShowWing.</summary>
    public static ShowWing Wings(GameObject model)
    {
        ShowWing wings = Add<ShowWing>(model);
        // Makes Wing1 to Wing4, all inactive; the arena fighter finds them by the "Wing" prefix.
        for (int i = 1; i <= 4; i++) wings.m_listWing.Add(Obj("Wing" + i, model, false));
        return wings;
    }

    public static RuntimeAnimatorController HeroController()
    {
        RuntimeAnimatorController c = new RuntimeAnimatorController { DefaultState = "Idle" };
        c.States.Add(new State("Death", "Death", 1, null, true));
        c.States.Add(new State("Damage", "Damage", 0.4f));
        // Adds seven skill states, Skill1 to Skill7.
        for (int i = 1; i <= 7; i++) c.States.Add(new State("Skill" + i, "Skill" + i, 1));
        c.States.Add(new State("RunSkill", "RunSkill", 0.6f));
        // Attack1 names Attack2 and Attack2 names Attack3 in the fourth argument, and the chain
        // ends at Attack3 with null.
        c.States.Add(new State("Attack1", "Attack", 0.4f, "Attack2"));
        c.States.Add(new State("Attack2", "Attack", 0.4f, "Attack3", false, false));
        c.States.Add(new State("Attack3", "Attack", 0.5f, null, false, false));
        c.States.Add(new State("Run", "Run", 1, null, true));
        return c;
    }

    public static RuntimeAnimatorController DamageController()
    {
        RuntimeAnimatorController c = new RuntimeAnimatorController { DefaultState = "Origin" };
        // Adds eleven states, Damage1 to Damage7 followed by EmptyDamage and Attack1 to Attack3,
        // each with 0.3.
        foreach (string s in Enumerable.Range(1, 7).Select(i => "Damage" + i).Concat(new[] { "EmptyDamage", "Attack1", "Attack2", "Attack3" }))
            c.States.Add(new State(s, s, 0.3f));
        return c;
    }
}
