/*
 * Drives the game from text commands, one per line. Run reads lines and prints what Do returns,
 * and Do dispatches on the first word and then advances one engine frame, except for wait and
 * show. Find resolves names against the active hierarchy walked by Active and Walk, checked by
 * Matches. Tap sends NGUI's messages to the target or to a widget laid over it. Show prints an
 * indented tree with Describe's text for each component.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>Turns typed commands into the player's taps, touches and waits, and shows the screen.</summary>
public static class Player
{
    /// <summary>Runs commands, one a line, until quit or the end of the input.</summary>
    public static void Run(TextReader input, TextWriter output)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            // Skips blank lines and lines starting with "#".
            if (line == "" || line.StartsWith("#")) continue;
            if (line == "quit") break;
            // A failing command prints "? " plus the message, and the loop goes on to the next
            // line.
            try { output.Write(Do(line)); }
            catch (Exception e) { output.WriteLine("? " + e.Message); }
        }
        // Saves PlayerPrefs once, whether the loop ends by quit or by end of input.
        PlayerPrefs.Save();
    }

    /// <summary>Does one command and returns what it prints.</summary>
    public static string Do(string line)
    {
        // Splits into at most two parts, so the rest of the line may contain spaces.
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "", said = "";
        switch (words[0])
        {
            case "click": said = Tap(rest, "OnClick"); break;
            case "press": said = Tap(rest, "OnPress", true); break;
            case "release": said = Tap(rest, "OnPress", false); break;
            case "type":
                // "type Name hello world" sets Name's UIInput to "hello world". With no text, it
                // sets "".
                string[] t = rest.Split(' ', 2);
                Find(t[0]).GetComponent<UIInput>().value = t.Length > 1 ? t[1] : "";
                break;
            case "select":
                string[] s = rest.Split(' ');
                // The second word must be an integer index; if it is missing or bad, the line
                // throws and Run reports it.
                Find(s[0]).GetComponent<UnityEngine.UI.Dropdown>().value = int.Parse(s[1]);
                break;
            case "touch":
                string[] xy = rest.Split(' ');
                UICamera cam = UnityEngine.Object.FindObjectOfType<UICamera>();
                // Sets NGUI's current camera before the press; it is null when no UICamera exists.
                UICamera.currentCamera = cam == null ? null : cam.GetComponent<Camera>();
                // Parsing with the invariant culture makes "0.5" read the same under any locale.
                Input.Press(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
                break;
            case "untouch": Input.Release(); break;
            // wait runs the engine for the given seconds and skips the extra frame below.
            case "wait": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); return "";
            case "show": return Show(rest);
            default: throw new ArgumentException("unknown command " + words[0]);
        }
        // Every other command gets one frame afterward, so its effects appear before the next
        // line.
        Engine.Frame();
        return said;
    }

    /// <summary>Taps NAME as NGUI does, on the topmost collider there: an active widget laid over it
    /// (anchored to it or to a parent of it) at a higher depth takes the tap, and nothing under a
    /// panel parked off screen can be touched.</summary>
    static string Tap(string name, string message, object value = null)
    {
        GameObject target = Find(name);
        // Throws if the target or any ancestor has local x of 5000 or more.
        for (Transform p = target.transform; p != null; p = p.parent)
            if (p.localPosition.x >= 5000) throw new ArgumentException(name + " is off screen");
        UIWidget own = target.GetComponent<UIWidget>();
        // Picks the highest-depth active widget above the target's depth (0 when the target has no
        // widget) that is anchored to the target or an ancestor and is not itself an ancestor. For
        // a target at depth 2 and a cover anchored to its parent at depth 5, the cover gets the
        // message.
        UIWidget cover = Active().Select(g => g.GetComponent<UIWidget>())
            .Where(w => w != null && w.anchorTarget != null && w.depth > (own == null ? 0 : own.depth)
                && target.transform.IsChildOf(w.anchorTarget.transform) && !target.transform.IsChildOf(w.transform))
            .OrderByDescending(w => w.depth).FirstOrDefault();
        (cover == null ? target : cover.gameObject).SendMessage(message, value);
        return cover == null ? "" : cover.name + " takes the tap\n";
    }

    /// <summary>An active object by name, by a path of names ("Shop/Buy"), with "#N" for the Nth match.</summary>
    public static GameObject Find(string name)
    {
        int nth = 1;
        int hash = name.LastIndexOf('#');
        // "Item#3" gives name "Item" and nth 3. A "#" at position 0 or a non-number suffix stays
        // in the name, and the else resets nth, which a failed TryParse sets to 0.
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out nth)) name = name.Substring(0, hash);
        else nth = 1;
        string[] path = name.Split('/');
        // nth of 0 or less makes Skip skip nothing, so the first match is returned.
        GameObject found = Active().Where(g => Matches(g.transform, path)).Skip(nth - 1).FirstOrDefault();
        if (found == null) throw new ArgumentException("no active object " + name);
        return found;
    }

    static bool Matches(Transform t, string[] path)
    {
        // The last path element must equal the object's own name.
        if (t.name != path[path.Length - 1]) return false;
        int i = path.Length - 2;
        // Earlier elements must appear as ancestors in order but need not be direct parents, so
        // "Shop/Buy" matches a Buy anywhere below a Shop.
        for (Transform p = t.parent; p != null && i >= 0; p = p.parent)
            if (p.name == path[i]) i--;
        return i < 0;
    }

    static IEnumerable<GameObject> Active()
    {
        foreach (GameObject root in Engine.Roots)
            foreach (GameObject g in Walk(root.transform)) yield return g;
    }

    static IEnumerable<GameObject> Walk(Transform t)
    {
        // Prunes an inactive object's whole subtree.
        if (!t.gameObject.activeInHierarchy) yield break;
        yield return t.gameObject;
        foreach (Transform c in t)
            foreach (GameObject g in Walk(c)) yield return g;
    }

    /// <summary>The active objects under NAME (all when empty), with what each shows.</summary>
    public static string Show(string name)
    {
        StringBuilder sb = new StringBuilder();
        // An empty name shows every active root except _InitCharacter.
        IEnumerable<GameObject> roots = name == "" ? Engine.Roots.Where(g => g.activeInHierarchy && g.name != "_InitCharacter") : new[] { Find(name) };
        foreach (GameObject root in roots) Show(root.transform, 0, sb);
        return sb.ToString();
    }

    static void Show(Transform t, int depth, StringBuilder sb)
    {
        if (!t.gameObject.activeInHierarchy) return;
        sb.Append(' ', depth * 2).Append(t.name);
        // Prints an off-screen object without its children.
        if (t.localPosition.x >= 5000) { sb.Append(" (off screen)\n"); return; }
        // A panel's or widget's alpha applies to what is under it too.
        float alpha = t.GetComponent<UIPanel>()?.alpha ?? t.GetComponent<UIWidget>()?.color.a ?? 1;
        if (alpha <= 0) { sb.Append(" (invisible)\n"); return; }
        foreach (Component c in t.gameObject.GetComponents<Component>()) sb.Append(Describe(c));
        if (alpha < 1) sb.Append(" alpha=" + alpha.ToString("0.00"));
        sb.Append('\n');
        foreach (Transform child in t) Show(child, depth + 1, sb);
    }

    static string At(Component c) { return " at " + c.transform.position; }

    static string Describe(Component c)
    {
        // The first matching case wins, and the "when" guards let a texture-less UITexture or
        // RawImage fall through to later cases.
        switch (c)
        {
            case UILabel l: return " \"" + l.text.Replace("\n", " | ") + "\"";
            // Prints the sprite name in brackets when set, and the fill only below 1, for example
            // " fill=0.25".
            case UISprite s: return (s.spriteName != "" ? " [" + s.spriteName + "]" : "") + (s.fillAmount < 1 ? " fill=" + s.fillAmount.ToString("0.00") : "");
            case UITexture x when x.mainTexture != null: return " [" + x.mainTexture.name + "]";
            case UnityEngine.UI.RawImage x when x.texture != null: return " [" + x.texture.name + "]";
            case UITextList x: return " \"" + string.Join(" | ", x.lines) + "\"";
            case UIProgressBar b: return " bar=" + b.value.ToString("0.00");
            case UIInput i: return " input=\"" + i.value + "\"";
            case UIToggle g: return g.value ? " (on)" : "";
            case UIButton b: return b.enabled ? "" : " (disabled)";
            case Equip e when e.EquipName != null: return " item: " + e.m_nameshowItem + " Lv" + e.EquipLevel + " " + e.EquipQuality + (e.IsFitOut ? " (worn)" : "");
            case UnityEngine.UI.Text x: return " \"" + x.text + "\"";
            case UnityEngine.UI.Dropdown d: return " option=" + d.value;
            case Animator a when a.runtimeAnimatorController != null: return " (" + a.StateName + ")";
            case EnemyProperty p: return " Lv" + p.Level + " HP " + p.MaxHp + At(c);
            case RotationCar r: return " turns " + r.m_Rotation.name + " to " + r.m_Rotation.transform.eulerAngles.y.ToString("0") + "°";
            case CharacterAutoReClothes _: case DropGoods _: case CameraControl _: return At(c);
            default: return "";
        }
    }
}
