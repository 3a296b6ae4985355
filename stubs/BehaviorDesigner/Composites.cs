// Stand-in for Behavior Designer's composite tasks (not available here): sequence, selector and parallel.
using System.Collections.Generic;
using System.Linq;

namespace BehaviorDesigner.Runtime.Tasks
{
    public abstract class ParentTask : Task
    {
        public List<Task> Children;

        protected ParentTask(params Task[] children) => Children = children.ToList();

        internal override void Init(BehaviorTree owner)
        {
            base.Init(owner);
            foreach (var child in Children) child.Init(owner);
        }

        internal override void Abort()
        {
            if (!IsRunning) return;
            foreach (var child in Children) child.Abort();
            base.Abort();
        }

        internal override Task Clone(Dictionary<SharedVariable, SharedVariable> variables)
        {
            var copy = (ParentTask)base.Clone(variables);
            copy.Children = Children.Select(c => c.Clone(variables)).ToList();
            return copy;
        }
    }

    // Runs the children in order within one tick until one is running or returns the stop status.
    public abstract class Composite : ParentTask
    {
        int m_Index;
        protected abstract TaskStatus StopStatus { get; }

        protected Composite(params Task[] children) : base(children) { }

        public override void OnStart() => m_Index = 0;

        public override TaskStatus OnUpdate()
        {
            var status = StopStatus == TaskStatus.Failure ? TaskStatus.Success : TaskStatus.Failure;
            while (IsRunning && m_Index < Children.Count)
            {
                status = Children[m_Index].Tick();
                if (status == TaskStatus.Running || status == StopStatus) return status;
                m_Index++;
            }
            return status;
        }
    }

    public class Sequence : Composite
    {
        protected override TaskStatus StopStatus => TaskStatus.Failure;
        public Sequence(params Task[] children) : base(children) { }
    }

    public class Selector : Composite
    {
        protected override TaskStatus StopStatus => TaskStatus.Success;
        public Selector(params Task[] children) : base(children) { }
    }

    // Ticks every unfinished child each frame: fails (ending the others) as soon as one fails, succeeds when all are done.
    public class Parallel : ParentTask
    {
        bool[] m_Done;

        public Parallel(params Task[] children) : base(children) { }

        public override void OnStart() => m_Done = new bool[Children.Count];

        public override TaskStatus OnUpdate()
        {
            var status = TaskStatus.Success;
            for (int i = 0; i < Children.Count && IsRunning; i++)
            {
                if (m_Done[i]) continue;
                var s = Children[i].Tick();
                if (s == TaskStatus.Failure)
                {
                    foreach (var child in Children) child.Abort();
                    return s;
                }
                if (s == TaskStatus.Running) status = s;
                else m_Done[i] = true;
            }
            return status;
        }
    }
}
