// Stand-in for Unity's AnimatorStateInfo (not available here): what a state reports to its behaviours.
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's, this struct has no tagHash or IsTag.
    /// </summary>
    public struct AnimatorStateInfo
    {
        readonly RuntimeAnimatorController.State m_State;

        internal AnimatorStateInfo(RuntimeAnimatorController.State state, float normalizedTime)
        {
            m_State = state;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }
        public float speed => m_State?.speed ?? 0f;
        public float length => m_State == null ? 0f : m_State.length / m_State.speed;
        public bool loop => m_State != null && m_State.loop;
        public int fullPathHash => m_State?.fullPathHash ?? 0;
        public int shortNameHash => m_State?.shortNameHash ?? 0;
        public bool IsName(string name) => m_State != null && (Animator.StringToHash(name) == shortNameHash || Animator.StringToHash(name) == fullPathHash);
    }
}
