// Stand-in for Unity's 2D joints (not available here): the settings the game switches; the joint itself is not simulated.
namespace UnityEngine
{
    public class Joint2D : Behaviour
    {
    }

    public class HingeJoint2D : Joint2D
    {
        public bool useLimits;
        public bool autoConfigureConnectedAnchor = true;
    }
}
