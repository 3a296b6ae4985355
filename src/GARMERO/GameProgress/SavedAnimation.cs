/*
 * Holds one animation entry: the state to play with its layer and start time, plus Animator bools
 * to set, extra states to play and triggers to fire, as used by UnitPlayAnimation.
 */
using System;

namespace GARMERO.GameProgress
{
    [Serializable]
    public struct SavedAnimation
    {
        public readonly string AnimationName;
        public readonly int Layer;
        public float? normalized;

        public readonly BoolAnimation[] Bools;

        //其他动画
        public readonly string[] OtherAnimation;

        /// <summary>
        /// 触发器
        /// </summary>
        public readonly string[] Triggers;

        public SavedAnimation(string thisname, int layer = 0, float? normalized = null, BoolAnimation[] bools = null,
            string[] othersAnimation = null, string[] triggers = null)
        {
            this.AnimationName = thisname;
            this.Layer = layer;
            // A missing start time becomes NegativeInfinity, which is Animator.Play's own default
            // for normalizedTime; a default-constructed struct skips this and keeps null.
            if (!normalized.HasValue)
            {
                this.normalized = Single.NegativeInfinity;
            }
            else
            {
                this.normalized = normalized;
            }

            this.Triggers = triggers;
            this.Bools = bools;
            this.OtherAnimation = othersAnimation;
        }

        public static SavedAnimation Empty()
        {
            return new SavedAnimation("");
        }
    }
}
