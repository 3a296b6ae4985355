// Stand-in for Behavior Designer's shared variables (not available here): the types the game's tasks use.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable
    {
        internal SharedVariable Copy() => (SharedVariable)MemberwiseClone();
    }

    public abstract class SharedVariable<T> : SharedVariable
    {
        protected T mValue;

        public T Value
        {
            get => mValue;
            set => mValue = value;
        }
    }

    [Serializable] public class SharedFloat : SharedVariable<float> { }
    [Serializable] public class SharedGameObject : SharedVariable<GameObject> { }
    [Serializable] public class SharedTransform : SharedVariable<Transform> { }
    [Serializable] public class SharedVector3 : SharedVariable<Vector3> { }
}
