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
            if (instance == null) instance = new ConvertNameItem();
            return instance;
        }
    }

    readonly Dictionary<string, string> names = new Dictionary<string, string>
    {
        { "森狱挑战门票", "Hell Challenge Ticket" },
    };

    public string ConverAll(string text)
    {
        foreach (KeyValuePair<string, string> name in names.OrderByDescending(n => n.Key.Length))
            text = text.Replace(name.Key, name.Value);
        return text;
    }
}
