// Stand-in for Unity's Animator (not available here): parameters, Play, instant transitions and the states'
// StateMachineBehaviours, advanced once a frame on EngineLoop.Animating.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        class Layer
        {
            public RuntimeAnimatorController.State state, pending;
            public float time, pendingTime;
            public bool entered;
        }

        [SerializeField] RuntimeAnimatorController m_Controller;
        public float speed = 1f;
        [NonSerialized] readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        [NonSerialized] readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
        [NonSerialized] readonly HashSet<int> m_Triggers = new HashSet<int>();
        [NonSerialized] readonly Dictionary<RuntimeAnimatorController.State, StateMachineBehaviour[]> m_Behaviours = new Dictionary<RuntimeAnimatorController.State, StateMachineBehaviour[]>();
        [NonSerialized] Layer[] m_Layers;

        static Animator()
        {
            EngineLoop.Animating += () =>
            {
                foreach (var a in FindObjectsOfType<Animator>())
                    if (a && a.enabled) a.Advance(Time.deltaTime);
            };
        }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => m_Controller;
            set
            {
                if (m_Controller == value) return;
                m_Controller = value;
                m_Behaviours.Clear();
                m_Layers = null;
            }
        }

        Layer[] Layers
        {
            get
            {
                if (m_Layers != null) return m_Layers;
                m_Layers = new Layer[m_Controller == null ? 0 : m_Controller.layerCount];
                for (int i = 0; i < m_Layers.Length; i++) m_Layers[i] = new Layer { state = m_Controller.DefaultState(i) };
                return m_Layers;
            }
        }

        static readonly uint[] s_Crc = BuildCrc();

        static uint[] BuildCrc()
        {
            var table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                table[i] = c;
            }
            return table;
        }

        public static int StringToHash(string name)
        {
            uint c = 0xFFFFFFFF;
            foreach (var b in Encoding.UTF8.GetBytes(name)) c = s_Crc[(c ^ b) & 0xFF] ^ (c >> 8);
            return (int)~c;
        }

        /// <summary>
        /// Any name is stored here, even one the controller never mentions, and a float is only
        /// ever read back because no transition condition tests floats; Unity logs a warning for a
        /// parameter that does not exist and has Greater and Less conditions on floats.
        /// </summary>
        public void SetFloat(string name, float value) => m_Floats[StringToHash(name)] = value;
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        float GetFloat(int id) => m_Floats.TryGetValue(id, out var v) ? v : 0f;
        public void SetBool(string name, bool value) => m_Bools[StringToHash(name)] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        bool GetBool(int id) => m_Bools.TryGetValue(id, out var v) && v;

        public void SetTrigger(string name)
        {
            var id = StringToHash(name);
            m_Triggers.Add(id);
            m_Bools[id] = true;
        }

        // Like Unity, the switch happens at the animator's next update; a negative-infinity time keeps a state that is already playing.
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            Play(StringToHash(stateName), layer, normalizedTime);

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            var state = m_Controller == null ? null : m_Controller.Find(stateNameHash, layer);
            if (state == null)
            {
                Debug.LogWarning($"Animator.Play: state {stateNameHash} could not be found in layer {layer} of {name}");
                return;
            }
            var l = Layers[state.layer];
            l.pending = state;
            l.pendingTime = normalizedTime;
        }

        // Transitions are instant here.
        public bool IsInTransition(int layerIndex) => false;
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var layers = Layers;
            return layerIndex < layers.Length && layers[layerIndex].state != null ? new AnimatorStateInfo(layers[layerIndex].state, layers[layerIndex].time) : default;
        }

        // Back to the default states with the parameters cleared (Unity does the same when the animator is disabled).
        public void Rebind()
        {
            m_Layers = null;
            m_Floats.Clear();
            m_Bools.Clear();
            m_Triggers.Clear();
        }

        protected void OnDisable() => Rebind();

        void Advance(float dt)
        {
            var layers = Layers;
            for (int i = 0; i < layers.Length; i++)
            {
                var l = layers[i];
                if (l.pending != null)
                {
                    var to = l.pending;
                    bool keep = float.IsNegativeInfinity(l.pendingTime);
                    l.pending = null;
                    if (to != l.state || !keep)
                    {
                        Exit(l, i);
                        l.state = to;
                        l.time = keep ? 0f : l.pendingTime;
                    }
                }
                if (l.state == null) continue;
                if (!l.entered)
                {
                    l.entered = true;
                    Call(l, i, 0);
                    continue;
                }
                l.time += dt * speed * l.state.speed / l.state.length;
                var t = NextTransition(l.state, l.time);
                if (t == null)
                {
                    Call(l, i, 1);
                    continue;
                }
                Exit(l, i);
                l.state = t.to;
                l.time = 0f;
                l.entered = true;
                Call(l, i, 0);
            }
        }

        void Exit(Layer l, int layer)
        {
            if (!l.entered) return;
            Call(l, layer, 2);
            l.entered = false;
        }

        void Call(Layer l, int layer, int kind)
        {
            if (!m_Behaviours.TryGetValue(l.state, out var behaviours))
            {
                var shared = l.state.behaviours ?? Array.Empty<StateMachineBehaviour>();
                behaviours = new StateMachineBehaviour[shared.Length];
                for (int k = 0; k < shared.Length; k++) behaviours[k] = Instantiate(shared[k]);
                m_Behaviours[l.state] = behaviours;
            }
            var info = new AnimatorStateInfo(l.state, l.time);
            foreach (var b in behaviours)
            {
                try
                {
                    if (kind == 0) b.OnStateEnter(this, info, layer);
                    else if (kind == 1) b.OnStateUpdate(this, info, layer);
                    else b.OnStateExit(this, info, layer);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        RuntimeAnimatorController.Transition NextTransition(RuntimeAnimatorController.State state, float time)
        {
            foreach (var t in m_Controller.m_Transitions)
                if (t.from == null && t.to != state && t.to.layer == state.layer && t.conditions.Length > 0 && Holds(t))
                    return Take(t);
            foreach (var t in m_Controller.m_Transitions)
                if (t.from == state && (t.conditions.Length == 0 ? time >= 1f : Holds(t)))
                    return Take(t);
            return null;
        }

        bool Holds(RuntimeAnimatorController.Transition t)
        {
            foreach (var c in t.conditions)
                if (GetBool(StringToHash(c.parameter)) != (c.mode == AnimatorConditionMode.If)) return false;
            return true;
        }

        // A trigger is used up by the transition that it fires.
        RuntimeAnimatorController.Transition Take(RuntimeAnimatorController.Transition t)
        {
            foreach (var c in t.conditions)
            {
                var id = StringToHash(c.parameter);
                if (c.mode == AnimatorConditionMode.If && m_Triggers.Contains(id)) m_Bools[id] = false;
            }
            return t;
        }
    }
}
