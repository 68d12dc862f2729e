/*
 * Turns names into English by replacing every occurrence of each key of one fixed table with its
 * value, working through the whole text once per key. The table and its one instance are shared by
 * all callers through Instance.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>Turns the Chinese item and ticket names of the tables and code into English; any other
/// text, such as a level prefix or a slot suffix, is left as it is.</summary>
public class ConvertNameItem
{
    static ConvertNameItem instance;
    public static ConvertNameItem Instance
    {
        get
        {
            // The instance is made on first use and reused after that, so the table is built only
            // once.
            if (instance == null) instance = new ConvertNameItem();
            return instance;
        }
    }

    /// <summary>
    /// Keys match as substrings anywhere in the text, so a name made of several keys is translated
    /// piece by piece.
    /// </summary>
    readonly Dictionary<string, string> names = new Dictionary<string, string>
    {
        { "森狱挑战门票", "Hell Challenge Ticket" },
        { "木剑", "Wooden Sword" },
        { "铜剑", "Bronze Sword" },
        { "铁剑", "Iron Sword" },
        { "钢剑", "Steel Sword" },
        { "银剑", "Silver Sword" },
        { "金剑", "Golden Sword" },
        { "玉剑", "Jade Sword" },
        { "晶剑", "Crystal Sword" },
        { "雷剑", "Thunder Sword" },
        { "炎剑", "Flame Sword" },
        { "冰剑", "Frost Sword" },
        { "风剑", "Wind Sword" },
        { "影剑", "Shade Sword" },
        { "星剑", "Star Sword" },
        { "月剑", "Moon Sword" },
        { "日剑", "Sun Sword" },
        { "龙剑", "Dragon Sword" },
        { "破军", "Warbreaker" },
        { "斩月", "Moonsplitter" },
        { "裂天", "Skyrender" },
        { "焚世", "Worldburner" },
        { "镇魔", "Demonbane" },
        { "屠龙", "Dragonslayer" },
        { "诛仙", "Godslayer" },
        { "轩辕", "Sovereign Blade" },
        { "学徒", "Apprentice" },
        { "新兵", "Recruit" },
        { "游侠", "Ranger" },
        { "卫士", "Guard" },
        { "猎手", "Hunter" },
        { "武士", "Warrior" },
        { "骑士", "Knight" },
        { "勇者", "Hero" },
        { "守护者", "Guardian" },
        { "征服者", "Conqueror" },
        { "统领", "Commander" },
        { "王者", "Monarch" },
        { "圣者", "Saint" },
        { "天选", "Chosen" },
        { "星辰", "Starlit" },
        { "神谕", "Oracle" },
        { "永恒", "Eternal" },
        { "烈焰", "Blazing" },
        { "寒霜", "Frostbound" },
        { "雷霆", "Thunderous" },
        { "暗影", "Shadow" },
        { "圣光", "Radiant" },
        { "龙鳞", "Dragonscale" },
        { "凤羽", "Phoenix" },
        { "天神", "Divine" },
    };

    public string ConverAll(string text)
    {
        // Longer keys go first so that a key containing a shorter one is replaced whole before the
        // shorter one can split it. Replacements add no spaces, so 烈焰木剑 gives BlazingWooden Sword.
        foreach (KeyValuePair<string, string> name in names.OrderByDescending(n => n.Key.Length))
            text = text.Replace(name.Key, name.Value);
        // Empty text comes back empty; a null text throws at the first Replace.
        return text;
    }
}
