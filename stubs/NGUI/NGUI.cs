// Stand-in for the NGUI scripts the game uses: widgets hold what is set; a tap reaches an object
// as NGUI's OnClick message, and a UIButton on it runs its onClick list; TweenAlpha fades a widget.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>One inspector-wired call: a method on a script, or SetActive on an object.</summary>
[System.Serializable]
public class EventDelegate
{
    public Object target;
    public string methodName;
    public object parameter;
    public EventDelegate(Object target, string methodName, object parameter = null)
    {
        this.target = target; this.methodName = methodName; this.parameter = parameter;
    }
    public void Execute()
    {
        if (target is GameObject go)
        {
            if (methodName == "SetActive") go.SetActive((bool)parameter);
            else go.SendMessage(methodName, parameter);
        }
        else if (target is Component c) Engine.Call(c, methodName, parameter);
    }
}

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100, height = 100;
    public Texture mainTexture;
    public GameObject anchorTarget;
    public Vector2 localSize { get { return new Vector2(width, height); } }
    public void SetDimensions(int w, int h) { width = w; height = h; }
    public void SetAnchor(GameObject target, int left, int bottom, int right, int top) { anchorTarget = target; }
}

public class UILabel : UIWidget
{
    public string text = "";
    public Color gradientTop = Color.white, gradientBottom = Color.white;
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1;
}

public class UITexture : UIWidget { }

public class UIPanel : MonoBehaviour { public float alpha = 1; }

/// <summary>Lays its active children out in rows of maxPerLine, cellWidth by cellHeight apart.</summary>
public class UIGrid : MonoBehaviour
{
    public int maxPerLine;
    public float cellWidth = 200, cellHeight = 200;
    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            int col = maxPerLine > 0 ? i % maxPerLine : i, row = maxPerLine > 0 ? i / maxPerLine : 0;
            child.localPosition = new Vector3(col * cellWidth, -row * cellHeight, 0);
            i++;
        }
    }
}

public class UIButton : MonoBehaviour
{
    public Color defaultColor = Color.white;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    void OnClick()
    {
        if (!enabled) return;
        foreach (EventDelegate d in onClick.ToList()) d.Execute();
    }
}

/// <summary>An input field: what is typed shows on its label.</summary>
public class UIInput : MonoBehaviour
{
    public UILabel label;
    string typed = "";
    public string value { get { return typed; } set { typed = value; if (label != null) label.text = value; } }
}

/// <summary>Runs its lists when the object is pressed and released (a held button).</summary>
public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();
    void OnPress(bool pressed)
    {
        foreach (EventDelegate d in (pressed ? onPress : onRelease).ToList()) d.Execute();
    }
}

/// <summary>A tab: turning on turns off the other toggles of its group; each shows or hides the
/// objects it activates (NGUI's UIToggledObjects).</summary>
public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> all = new List<UIToggle>();
    public bool startsActive;
    public int group;
    public List<GameObject> activate = new List<GameObject>();
    bool on;
    public bool value
    {
        get { return on; }
        set
        {
            on = value;
            if (value)
                foreach (UIToggle t in all.Where(t => t != this && t.group == group && group != 0 && t.on).ToList()) t.value = false;
            foreach (GameObject go in activate) go.SetActive(value);
        }
    }
    void Awake() { all.Add(this); }
    void OnDestroy() { all.Remove(this); }
    void Start() { value = startsActive; }
    void OnClick() { if (enabled) value = true; }
}

public class UIProgressBar : MonoBehaviour
{
    public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
    [SerializeField] float current = 1;
    public UIWidget foregroundWidget;
    public FillDirection fillDirection;
    public float value { get { return current; } set { current = Mathf.InverseLerp(0, 1, value); } }
}

public class UIScrollBar : UIProgressBar { }

public class UITextList : MonoBehaviour
{
    public List<string> lines = new List<string>();
    public void Add(string text) { lines.Add(text); }
}

/// <summary>Plays the tweens on its object, forward or back.</summary>
public class UIPlayTween : MonoBehaviour
{
    public void Play(bool forward)
    {
        foreach (TweenAlpha t in GetComponents<TweenAlpha>()) t.Play(forward);
    }
}

/// <summary>Once played, fades its widget's alpha from "from" to "to" (or back) over duration seconds.</summary>
public class TweenAlpha : MonoBehaviour
{
    public float from = 1, to = 1, duration = 1;
    float played = -1;
    bool forward;
    public void Play(bool forward) { this.forward = forward; played = 0; Sample(); }
    void Update()
    {
        if (played < 0) return;
        played = Mathf.Clamp(played + Time.deltaTime, 0, duration);
        Sample();
        if (played >= duration) played = -1;
    }
    void Sample()
    {
        float f = forward ? played / duration : 1 - played / duration;
        UIWidget w = GetComponent<UIWidget>();
        w.color = new Color(w.color.r, w.color.g, w.color.b, from + (to - from) * f);
    }
}

public class UICamera : MonoBehaviour
{
    /// <summary>The camera of the UI that took the last touch (set by the host).</summary>
    public static Camera currentCamera;
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = prefab.transform.localPosition;
        go.transform.localRotation = prefab.transform.localRotation;
        go.transform.localScale = prefab.transform.localScale;
        return go;
    }
}
