using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>What the editor does when a scene or prefab is made: objects, components, inspector values.</summary>
static class Build
{
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    public static GameObject Obj(string name, GameObject parent, bool active = true) { return Obj(name, parent.transform, active); }

    /// <summary>Adds a component as the inspector does: public and [SerializeField] arrays, lists,
    /// strings and [Serializable] classes are empty rather than null.</summary>
    public static T Add<T>(GameObject go) where T : Component
    {
        T c = go.AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (f.GetValue(c) != null || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
            if (f.FieldType == typeof(string)) f.SetValue(c, "");
            else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            else if (typeof(IList).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            else if (f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType.IsClass && !typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
        }
        return c;
    }

    public static T Add<T>(string name, GameObject parent, bool active = true) where T : Component { return Add<T>(Obj(name, parent, active)); }

    /// <summary>Sets a private [SerializeField] field, as the inspector does.</summary>
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    public static UILabel Label(string name, GameObject parent, string text = "", bool active = true)
    {
        UILabel l = Add<UILabel>(name, parent, active);
        l.text = text;
        return l;
    }

    public static UISprite Sprite(string name, GameObject parent, string sprite = "", bool active = true)
    {
        UISprite s = Add<UISprite>(name, parent, active);
        s.spriteName = sprite;
        return s;
    }

    /// <summary>A tappable sprite whose UIButton runs the given calls, as wired in the inspector.</summary>
    public static UIButton Button(string name, GameObject parent, params EventDelegate[] onClick)
    {
        UIButton b = Add<UIButton>(Sprite(name, parent).gameObject);
        b.onClick.AddRange(onClick);
        return b;
    }

    /// <summary>Lays COVER over TARGET (anchored to its edges) at DEPTH: while it is active and above
    /// the target, it takes the target's taps.</summary>
    public static T Cover<T>(T cover, GameObject target, int depth) where T : UIWidget
    {
        cover.SetAnchor(target, 0, 0, 0, 0);
        cover.depth = depth;
        return cover;
    }

    public static EventDelegate Call(Component target, string method, object arg = null) { return new EventDelegate(target, method, arg); }
    public static EventDelegate Show(GameObject target, bool active = true) { return new EventDelegate(target, "SetActive", active); }

    public static UIProgressBar Bar(string name, GameObject parent)
    {
        UIProgressBar bar = Add<UIProgressBar>(name, parent);
        bar.foregroundWidget = Sprite("Foreground", bar.gameObject);
        return bar;
    }

    /// <summary>A tab: the toggle takes the tap before the button's calls run.</summary>
    public static UIToggle Tab(string name, GameObject parent, int group, params GameObject[] panels)
    {
        UIToggle t = Add<UIToggle>(Sprite(name, parent).gameObject);
        t.group = group;
        t.activate.AddRange(panels);
        Add<UIButton>(t.gameObject);
        return t;
    }

    public static T[] Many<T>(int count, Func<int, T> make) { return Enumerable.Range(0, count).Select(make).ToArray(); }

    /// <summary>The main camera with the AudioSource the scripts play sounds through, and the UI root
    /// with its camera.</summary>
    public static GameObject Cameras()
    {
        GameObject main = Obj("Main Camera");
        main.tag = "MainCamera";
        Add<Camera>(main);
        Add<AudioSource>(main);
        // NGUI's root: one unit a pixel under a camera that sees the screen height as 2 units.
        GameObject root = Obj("UI Root");
        root.transform.localScale = Vector3.one * (2f / Screen.height);
        GameObject cam = Obj("Camera");
        Add<Camera>(cam);
        Add<UICamera>(cam);
        return root;
    }

    /// <summary>A held button: pressing and releasing run the given calls.</summary>
    public static UIEventTrigger Hold(string name, GameObject parent, EventDelegate press, EventDelegate release)
    {
        UIEventTrigger t = Add<UIEventTrigger>(Sprite(name, parent).gameObject);
        t.onPress.Add(press);
        t.onRelease.Add(release);
        return t;
    }

    public static GameObject Prefab(string path, GameObject go)
    {
        Resources.Register(path, go);
        return go;
    }
}
