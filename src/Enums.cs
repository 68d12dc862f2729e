/// <summary>
/// Names the fixed sets of choices the game uses. BaseProperty sizes and indexes its per-stat
/// arrays by BasePropertyEnum and SecondPropertyEnum, so their member order matters.
/// </summary>
public enum EquipTypeEnum { Weapon, Jacket, Pants, Shoes, Wristband, Necklace }

public enum EquipQualityEnum { White, Blue, PurPle, Orange, Red }

public enum CharacterSkillEnum { Skill1, Skill2, Skill3, Skill4, Skill5, Skill6, Skill7 }

public enum AtCharacterTypeEnum { SJS_Man, SJS_Woman, MJK_Man, MJK_Woman }

public enum DropGoodsEnum { Equip, HP, MP, Ticket }

public enum PropEnum { HPPotion, MPPotion, Ticket }

public enum ScreenRankEnum { Common, KuJing, TianJiang, SenYu }

public enum BasePropertyEnum { Might, Wit, Nimbleness, Consituion, Willpower }

/// <summary>
/// MPHFSD is reached through the default branch of GetSecondPropertyValue, so any member added here
/// is also computed from Willpower.
/// </summary>
public enum SecondPropertyEnum { BJ, HB, MZ, GJL, FYL, PTGJSD, YDSD, HPHFSD, MPHFSD }

public enum VecEnum { X, Y, Z }

public enum BigOrSmallEnum { Big, Small }

public enum AttackTypeEnum { Attack }
