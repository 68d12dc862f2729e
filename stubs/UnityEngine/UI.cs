// Stand-ins for UnityEngine.UI (Text, RawImage, Dropdown, Button), UnityEngine.Events and the ad
// service UnityEngine.Advertisements: they hold what is set; an ad is shown as a log line.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        readonly List<Action<T0>> calls = new List<Action<T0>>();
        public void AddListener(Action<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg) { foreach (Action<T0> c in calls.ToArray()) c(arg); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class RawImage : Behaviour { public Texture texture; }
    public class Button : Behaviour { }
    public class Dropdown : Behaviour
    {
        public class DropdownEvent : Events.UnityEvent<int> { }
        int selected;
        public DropdownEvent onValueChanged = new DropdownEvent();
        public int value
        {
            get { return selected; }
            set { if (selected == value) return; selected = value; onValueChanged.Invoke(value); }
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show() { Debug.Log("Advertisement shown"); }
    }
}
