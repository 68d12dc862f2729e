// Stand-in for Unity's Animator: a state machine fed by bool parameters. Its controller is data
// the host supplies: a default state and states entered when a named bool is true, each with a
// length and the state that follows.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public class State
        {
            public string Name, Bool, Next;
            public float Length = 1;
            /// <summary>A state that loops while its bool stays true (Run); others play once.</summary>
            public bool Loop;
            /// <summary>False for a state reached only as another's next (a combo's second hit).</summary>
            public bool Entry;
            public State(string name, string condition, float length, string next = null, bool loop = false, bool entry = true)
            {
                Name = name; Bool = condition; Length = length; Next = next; Loop = loop; Entry = entry;
            }
        }
        public string DefaultState = "Idle";
        /// <summary>In priority order: the first whose bool is true wins.</summary>
        public readonly List<State> States = new List<State>();
        public State Get(string name) { return States.FirstOrDefault(s => s.Name == name); }
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        public AnimatorOverrideController(RuntimeAnimatorController controller)
        {
            if (controller != null) { DefaultState = controller.DefaultState; States.AddRange(controller.States); }
        }
        public AnimationClip this[string name] { set { clips[name] = value; } }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float length;
        public float normalizedTime;
        public bool IsName(string name) { return this.name == name; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1;
        public bool applyRootMotion;
        string current;
        float timeInState;

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool b) && b; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float f) ? f : 0; }

        RuntimeAnimatorController.State State(string name)
        {
            return runtimeAnimatorController?.Get(name) ?? new RuntimeAnimatorController.State(name, null, 1, null, true);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            if (current == null) Enter(runtimeAnimatorController?.DefaultState ?? "Idle");
            RuntimeAnimatorController.State s = State(current);
            return new AnimatorStateInfo { name = current, length = s.Length, normalizedTime = timeInState / s.Length };
        }

        void Enter(string name) { current = name; timeInState = 0; }

        /// <summary>The state playing now (not a Unity API; the host shows it).</summary>
        public string StateName { get { return GetCurrentAnimatorStateInfo(0).name; } }

        /// <summary>One frame: a higher state whose bool is true (and not the current one's) cuts in; a looping state ends when its
        /// bool turns false; a state played to its end goes on to the next one if that one's bool
        /// is true (or it has none), else back to the default.</summary>
        internal void Tick(float dt)
        {
            if (runtimeAnimatorController == null) return;
            RuntimeAnimatorController ctrl = runtimeAnimatorController;
            if (current == null) Enter(ctrl.DefaultState);
            timeInState += dt * speed;
            int rank = ctrl.States.FindIndex(s => s.Name == current);
            RuntimeAnimatorController.State cur = State(current);
            bool idle = current == ctrl.DefaultState || cur.Loop;
            for (int i = 0; i < ctrl.States.Count; i++)
            {
                RuntimeAnimatorController.State s = ctrl.States[i];
                if (s.Name == current || !s.Entry || s.Bool == null || s.Bool == cur.Bool || !GetBool(s.Bool)) continue;
                if (idle || i < rank) { Enter(s.Name); return; }
            }
            if (cur.Loop && cur.Bool != null && !GetBool(cur.Bool)) { Enter(ctrl.DefaultState); return; }
            if (timeInState >= cur.Length && !cur.Loop)
            {
                RuntimeAnimatorController.State next = cur.Next == null ? null : State(cur.Next);
                Enter(next != null && (next.Bool == null || GetBool(next.Bool)) ? next.Name : ctrl.DefaultState);
            }
            else if (timeInState >= cur.Length) timeInState -= cur.Length;
        }
    }
}
