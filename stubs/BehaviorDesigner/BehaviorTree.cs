// Stand-in for Behavior Designer's tree component and external tree asset (not available here).
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    // A tree built in code and shared as an asset; every BehaviorTree that uses it runs its own copy.
    public class ExternalBehavior : ScriptableObject
    {
        public Task Root;
    }

    // Ticks its tree once per frame (EngineLoop.Updating) while enabled on an active object.
    // Disabling stops the tree (running tasks get OnEnd); enabling starts it again from the root.
    public class BehaviorTree : Behaviour
    {
        static readonly List<BehaviorTree> s_Trees = new List<BehaviorTree>();

        public bool RestartWhenComplete;
        [SerializeField] ExternalBehavior m_External;
        [NonSerialized] Task m_Root;
        [NonSerialized] bool m_Awake, m_Execute;

        static BehaviorTree()
        {
            EngineLoop.Updating += TickAll;
            EngineLoop.Resetting += s_Trees.Clear;
        }

        public ExternalBehavior ExternalBehavior
        {
            get => m_External;
            set
            {
                DisableBehavior();
                m_External = value;
                m_Root = null;
                EnableBehavior();
            }
        }

        // The tree itself; set it to run a tree built for this component only (not copied).
        public Task Root
        {
            get => m_Root;
            set
            {
                DisableBehavior();
                m_Root = value;
                m_Awake = false;
                EnableBehavior();
            }
        }

        public void EnableBehavior() => m_Execute = true;

        public void DisableBehavior()
        {
            m_Execute = false;
            m_Root?.Abort();
        }

        void OnEnable()
        {
            s_Trees.Add(this);
            EnableBehavior();
        }

        void OnDisable()
        {
            s_Trees.Remove(this);
            DisableBehavior();
        }

        static void TickAll()
        {
            foreach (var tree in s_Trees.ToArray())
            {
                if (!tree.m_Execute || !tree.isActiveAndEnabled) continue;
                try
                {
                    tree.Tick();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        void Tick()
        {
            if (m_Root == null)
            {
                if (m_External == null || m_External.Root == null) return;
                m_Root = m_External.Root.Clone(new Dictionary<SharedVariable, SharedVariable>());
                m_Awake = false;
            }
            if (!m_Awake)
            {
                m_Awake = true;
                m_Root.Init(this);
            }
            if (m_Root.Tick() != TaskStatus.Running && !RestartWhenComplete) m_Execute = false;
        }
    }
}
