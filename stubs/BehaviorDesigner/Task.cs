// Stand-in for Opsive's Behavior Designer tasks (not available here): only the members the game uses.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus
    {
        Inactive,
        Failure,
        Success,
        Running
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TaskCategoryAttribute : Attribute
    {
        public readonly string Category;
        public TaskCategoryAttribute(string category) => Category = category;
    }

    public abstract class Task
    {
        protected GameObject gameObject;
        protected Transform transform;
        public BehaviorTree Owner { get; private set; }

        bool m_Running;
        internal bool IsRunning => m_Running;

        public virtual void OnAwake() { }
        public virtual void OnStart() { }
        public virtual TaskStatus OnUpdate() => TaskStatus.Success;
        public virtual void OnEnd() { }

        // Binds the task to its tree and calls OnAwake (once per tree).
        internal virtual void Init(BehaviorTree owner)
        {
            Owner = owner;
            gameObject = owner.gameObject;
            transform = owner.transform;
            OnAwake();
        }

        // One step: OnStart when it begins, OnUpdate, OnEnd when it finishes. A task aborted meanwhile stops at once.
        internal TaskStatus Tick()
        {
            if (!m_Running)
            {
                m_Running = true;
                OnStart();
                if (!m_Running) return TaskStatus.Inactive;
            }
            var status = OnUpdate();
            if (status != TaskStatus.Running && m_Running)
            {
                m_Running = false;
                OnEnd();
            }
            return status;
        }

        internal virtual void Abort()
        {
            if (!m_Running) return;
            m_Running = false;
            OnEnd();
        }

        // Copy for one tree: shared variables are copied once each, so tasks that shared one still do.
        internal virtual Task Clone(Dictionary<SharedVariable, SharedVariable> variables)
        {
            var copy = (Task)MemberwiseClone();
            for (var t = GetType(); t != typeof(Task); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(this) is SharedVariable v)
                    {
                        if (!variables.TryGetValue(v, out var c)) variables[v] = c = v.Copy();
                        f.SetValue(copy, c);
                    }
            return copy;
        }
    }

    public abstract class Action : Task
    {
    }

    public abstract class Conditional : Task
    {
    }
}
