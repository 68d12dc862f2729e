// Stand-in for the NGUI scripts the game uses: widgets hold what is set; a tap reaches an object
// as NGUI's OnClick message, and a UIButton on it runs its onClick list.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>One inspector-wired call: a method on a script, or SetActive on an object.</summary>
[StandIn]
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

[StandIn]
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

[StandIn]
public class UILabel : UIWidget
{
    public string text = "";
    public Color gradientTop = Color.white, gradientBottom = Color.white;
}

[StandIn]
public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1;
}

[StandIn]
public class UITexture : UIWidget { }

[StandIn]
public class UIPanel : MonoBehaviour { public float alpha = 1; }

/// <summary>Lays its active children out in rows of maxPerLine, cellWidth by cellHeight apart.</summary>
[StandIn]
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

[StandIn]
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

[StandIn]
public class UIInput : MonoBehaviour { public string value = ""; }

[StandIn]
public class UIToggle : MonoBehaviour
{
    public bool startsActive;
    public bool value;
    void OnClick() { if (enabled) value = true; }
}

[StandIn]
public class UIProgressBar : MonoBehaviour
{
    public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
    float current = 1;
    public UIWidget foregroundWidget;
    public FillDirection fillDirection;
    public float value { get { return current; } set { current = Mathf.InverseLerp(0, 1, value); } }
}

[StandIn]
public class UIScrollBar : UIProgressBar { }

[StandIn]
public class UITextList : MonoBehaviour
{
    public List<string> lines = new List<string>();
    public void Add(string text) { lines.Add(text); }
}

[StandIn]
public class UIPlayTween : MonoBehaviour
{
    public bool playedForward;
    public void Play(bool forward) { playedForward = forward; }
}

[StandIn]
public class TweenAlpha : MonoBehaviour { public float from = 1, to = 1; }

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
