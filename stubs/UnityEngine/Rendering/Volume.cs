// Stand-in for Unity's post-processing Volume (not available here): a profile of effect components with their values;
// nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public class Volume : MonoBehaviour
    {
        VolumeProfile m_Profile;

        // Like Unity, reading the profile of a volume without one gives it a new empty profile.
        public VolumeProfile profile
        {
            get => m_Profile == null ? m_Profile = ScriptableObject.CreateInstance<VolumeProfile>() : m_Profile;
            set => m_Profile = value;
        }
    }

    public class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();

        public T Add<T>() where T : VolumeComponent
        {
            // Adding a second component of the same type appends another one here, whereas Unity's
            // VolumeProfile.Add throws when that type is already present.
            var component = CreateInstance<T>();
            components.Add(component);
            return component;
        }

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = components.Find(c => c is T) as T;
            return component != null;
        }
    }

    public class VolumeComponent : ScriptableObject
    {
        public bool active = true;
    }

    public class VolumeParameter<T>
    {
        public bool overrideState;
        T m_Value;

        public virtual T value { get => m_Value; set => m_Value = value; }

        public VolumeParameter(T value, bool overrideState = false)
        {
            m_Value = value;
            this.overrideState = overrideState;
        }
    }

    public class FloatParameter : VolumeParameter<float>
    {
        public FloatParameter(float value, bool overrideState = false) : base(value, overrideState) { }
    }

    public class ClampedFloatParameter : FloatParameter
    {
        public float min, max;

        public ClampedFloatParameter(float value, float min, float max, bool overrideState = false) : base(value, overrideState)
        {
            this.min = min;
            this.max = max;
        }

        public override float value { get => base.value; set => base.value = Mathf.Clamp(value, min, max); }
    }
}
