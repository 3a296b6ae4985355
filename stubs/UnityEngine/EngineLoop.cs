// Stand-in for Unity's player loop (not available here): the one frame loop that a host calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        internal static readonly List<Component> s_Components = new List<Component>();
        internal static readonly List<(Object obj, float time)> s_PendingDestroy = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> s_Methods = new Dictionary<(Type, string, bool), MethodInfo>();

        public static event Action FixedUpdating;
        public static event Action PhysicsStepping;
        public static event Action Updating;
        public static event Action Animating;
        public static event Action LateUpdating;
        public static event Action Resetting;

        public static void RunFrame(float deltaTime)
        {
            // The loop is the only scheduler: async void work started in it resumes in it, not in a caller's context.
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            Time.unscaledDeltaTime = deltaTime;
            // No cap is applied here; Unity limits deltaTime to Time.maximumDeltaTime.
            Time.deltaTime = deltaTime * Time.timeScale;
            // FixedUpdate runs exactly once per frame here, using the frame's scaled step; Unity
            // runs it zero or more times a frame at a fixed interval.
            Time.fixedDeltaTime = Time.deltaTime;
            Time.time += Time.deltaTime;
            Time.unscaledTime += deltaTime;
            Time.frameCount++;

            var all = s_Components.ToArray();
            foreach (var c in all)
                if (!c.m_Started && Live(c))
                {
                    c.m_Started = true;
                    Send(c, "Start");
                }
            SendAll(all, "FixedUpdate");
            FixedUpdating?.Invoke();
            PhysicsStepping?.Invoke();
            SendAll(all, "Update");
            Updating?.Invoke();
            Animating?.Invoke();
            SendAll(all, "LateUpdate");
            LateUpdating?.Invoke();

            var due = s_PendingDestroy.Where(p => p.time <= Time.time).ToArray();
            s_PendingDestroy.RemoveAll(p => p.time <= Time.time);
            foreach (var p in due) Object.DestroyImmediate(p.obj);
            Input.EndFrame();
        }

        public static void Reset()
        {
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            foreach (var go in s_GameObjects.ToArray())
                if (go.transform.m_Parent == null) go.DestroyNow();
            s_GameObjects.Clear();
            s_PendingDestroy.Clear();
            s_Components.Clear();
            Time.time = Time.unscaledTime = Time.deltaTime = Time.unscaledDeltaTime = Time.fixedDeltaTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Input.Reset();
            Resetting?.Invoke();
        }

        static bool Live(Component c) => !c.m_Destroyed && c.m_Awoken && (!(c is Behaviour b) || b.m_Enabled) && c.gameObject.activeInHierarchy;

        static void SendAll(Component[] all, string message)
        {
            foreach (var c in all)
                if (c.m_Started && Live(c)) Send(c, message);
        }

        // Finds the message by reflection (any access level, inherited too) and calls it; like Unity, an exception is logged, not thrown.
        internal static void Send(Object target, string message, object arg = null)
        {
            var type = target.GetType();
            if (!s_Methods.TryGetValue((type, message, arg != null), out var m))
            {
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == message && !x.IsGenericMethodDefinition && x.GetParameters().Length <= (arg != null ? 1 : 0))
                        .OrderBy(x => -x.GetParameters().Length).FirstOrDefault();
                s_Methods[(type, message, arg != null)] = m;
            }
            if (m == null) return;
            var ps = m.GetParameters();
            if (ps.Length == 1 && !ps[0].ParameterType.IsInstanceOfType(arg)) return;
            try
            {
                m.Invoke(target, ps.Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
