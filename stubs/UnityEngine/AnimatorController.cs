// Stand-in for Unity's animator controller asset (not available here): the host describes states and transitions in code.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's RuntimeAnimatorController has no AddState or AddTransition, since states and
    /// transitions come from the editor's AnimatorController; here the host builds them in code at
    /// run time.
    /// </summary>
    public class RuntimeAnimatorController : Object
    {
        public class State
        {
            public string name;
            public int layer;
            public float length = 1f, speed = 1f;
            public bool loop = true;
            public StateMachineBehaviour[] behaviours;
            public int shortNameHash => Animator.StringToHash(name);
            public int fullPathHash => Animator.StringToHash((layer == 0 ? "Base Layer" : "Layer" + layer) + "." + name);
        }

        // from == null is the Any State; no conditions means "when the non-looping state ends" (exit time)
        public class Transition
        {
            public State from, to;
            public AnimatorCondition[] conditions;
        }

        internal readonly List<State> m_States = new List<State>();
        internal readonly List<Transition> m_Transitions = new List<Transition>();

        public int layerCount { get { int n = 0; foreach (var s in m_States) n = Mathf.Max(n, s.layer + 1); return n; } }

        // The first state added to a layer is its default state.
        public State AddState(string name, int layer = 0, float length = 1f, bool loop = true, params StateMachineBehaviour[] behaviours)
        {
            var s = new State { name = name, layer = layer, length = length, loop = loop, behaviours = behaviours };
            m_States.Add(s);
            return s;
        }

        public Transition AddTransition(string from, string to, params AnimatorCondition[] conditions) => AddTransition(0, from, to, conditions);

        public Transition AddTransition(int layer, string from, string to, params AnimatorCondition[] conditions)
        {
            var t = new Transition { from = from == null ? null : Find(Animator.StringToHash(from), layer), to = Find(Animator.StringToHash(to), layer), conditions = conditions };
            if (t.to == null || from != null && t.from == null) throw new System.ArgumentException($"no state {from} -> {to} in layer {layer}");
            m_Transitions.Add(t);
            return t;
        }

        // layer -1: the first state of that name in any layer
        internal State Find(int hash, int layer)
        {
            foreach (var s in m_States)
                if ((layer < 0 || s.layer == layer) && (s.shortNameHash == hash || s.fullPathHash == hash)) return s;
            return null;
        }

        internal State DefaultState(int layer) => m_States.Find(s => s.layer == layer);
    }

    /// <summary>
    /// Only the bool and trigger modes exist here, counted from 0; Unity's AnimatorConditionMode
    /// starts If at 1 and adds Greater, Less, Equals and NotEqual.
    /// </summary>
    public enum AnimatorConditionMode { If, IfNot }

    public struct AnimatorCondition
    {
        public AnimatorConditionMode mode;
        public string parameter;

        public AnimatorCondition(AnimatorConditionMode mode, string parameter)
        {
            this.mode = mode;
            this.parameter = parameter;
        }

        public static AnimatorCondition If(string parameter) => new AnimatorCondition(AnimatorConditionMode.If, parameter);
        public static AnimatorCondition IfNot(string parameter) => new AnimatorCondition(AnimatorConditionMode.IfNot, parameter);
    }
}
