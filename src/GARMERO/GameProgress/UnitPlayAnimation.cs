/*
 * Drives an Animator from the entries in AnimationData. Each call takes a key, looks up its
 * SavedAnimation and applies it, so the key can differ from the Animator state or parameter it
 * controls. The string overload plays states and fires triggers. The float and bool overloads set
 * one parameter, then replay the entry's linked bools and extra states through the overloads.
 * ReBindAnimator swaps the controller and resets every IResetState found on the object.
 */
using UnityEngine;

namespace GARMERO.GameProgress
{
    public class UnitPlayAnimation : UnitBase, IPlayAnimation, IResetState
    {
        [SerializeField] public AnimationData animationData;
        private Animator animator;


        public float TimeScale
        {
            get => animator.speed;
            set => animator.speed = value;
        }

        /// <summary>
        /// 传入动画的名字
        /// </summary>
        /// <param name="animationName"></param>
        public void PlayAnimation(string animationName)
        {
            //获取对应名字的动画
            var savedAnimation = animationData.GetAnimation(animationName);

            // A key missing from AnimationData yields an entry with an empty name and no arrays,
            // so nothing is played or set.
            if (savedAnimation.AnimationName != null && savedAnimation.AnimationName.Length > 0)
            {
                // GetAnimation fills in a missing start time before returning a found entry, so
                // the float? cast has a value to unwrap.
                animator.Play(savedAnimation.AnimationName, savedAnimation.Layer, (float) savedAnimation.normalized);
            }

            //播放所有需要播放的动画
            if (savedAnimation.Bools != null)
            {
                for (int i = 0; i < savedAnimation.Bools.Length; i++)
                {
                    Debug_M.Log(
                        $"PlayerAnimationName:{savedAnimation.Bools[i].AnimationName},state:{savedAnimation.Bools[i].State}");
                    animator.SetBool(savedAnimation.Bools[i].AnimationName, savedAnimation.Bools[i].State);
                }
            }

            //其他动画
            if (savedAnimation.OtherAnimation != null)
            {
                for (int i = 0; i < savedAnimation.OtherAnimation.Length; i++)
                {
                    // Extra states reuse the main entry's layer and start time.
                    animator.Play(savedAnimation.OtherAnimation[i], savedAnimation.Layer, (float) savedAnimation.normalized);
                }
            }

            //触发器
            if (savedAnimation.Triggers != null)
            {
                for (int i = 0; i < savedAnimation.Triggers.Length; i++)
                {
                    animator.SetTrigger(savedAnimation.Triggers[i]);
                }
            }
        }

        public void PlayAnimation(string floatName, float value)
        {
            //获取对应名字的动画
            var savedAnimation = animationData.GetAnimation(floatName);

            // AnimationName is used here as the float parameter name. The bools and extra states
            // are then looked up again as keys, unlike the string overload, which sets them
            // directly.
            animator.SetFloat(savedAnimation.AnimationName, value);
            if (savedAnimation.Bools != null)
            {
                for (int i = 0; i < savedAnimation.Bools.Length; i++)
                {
                    PlayAnimation(savedAnimation.Bools[i].AnimationName, savedAnimation.Bools[i].State);
                }
            }

            if (savedAnimation.OtherAnimation != null)
            {
                for (int i = 0; i < savedAnimation.OtherAnimation.Length; i++)
                {
                    PlayAnimation(savedAnimation.OtherAnimation[i]);
                }
            }
        }

        public void PlayAnimation(string boolName, bool value)
        {
            //获取对应名字的动画
            var savedAnimation = animationData.GetAnimation(boolName);

            // Same pattern as the float overload, with the entry's name used as a bool parameter.
            animator.SetBool(savedAnimation.AnimationName, value);
            if (savedAnimation.Bools != null)
            {
                for (int i = 0; i < savedAnimation.Bools.Length; i++)
                {
                    PlayAnimation(savedAnimation.Bools[i].AnimationName, savedAnimation.Bools[i].State);
                }
            }

            if (savedAnimation.OtherAnimation != null)
            {
                for (int i = 0; i < savedAnimation.OtherAnimation.Length; i++)
                {
                    PlayAnimation(savedAnimation.OtherAnimation[i]);
                }
            }
        }

        public bool GetBoolAnimation(string animationName)
        {
            var savedAnimation = animationData.GetAnimation(animationName);
            return animator.GetBool(savedAnimation.AnimationName);
        }

        public float GetFloatAnimation(string animationName)
        {
            // Unlike GetBoolAnimation, the name goes straight to the Animator without a lookup.
            return animator.GetFloat(animationName);
        }

        /// <summary>
        /// 跳转到默认动画
        /// </summary>
        public void StopAnimation()
        {
            PlayAnimation(animationData.IdleAnimiation);
        }

        public void ReBindAnimator(RuntimeAnimatorController runtimeAnimatorController = null)
        {
            // With no argument, the default controller from AnimationData is used if one is set;
            // otherwise the current controller stays.
            if (runtimeAnimatorController == null)
            {
                if (animationData.DefaultRuntimeAnimatorController != null)
                {
                    animator.runtimeAnimatorController = animationData.DefaultRuntimeAnimatorController;
                }
            }
            else
            {
                animator.runtimeAnimatorController = runtimeAnimatorController;
            }

            // This component is itself an IResetState, so when found here its ResetState rebinds
            // the Animator after the controller swap.
            foreach (var state in gameObject.GetInterfaces<IResetState>())
            {
                state.ResetState();
            }
        }

        private void Awake()
        {
            animator = gameObject.GetComponentInChildren<Animator>();
        }

        public override void Show()
        {
            // Show restores full speed after any TimeScale change and rebinds, so a shown unit
            // starts from a fresh Animator state.
            animator.enabled = true;
            animator.speed = 1;
            ReBindAnimator();
        }

        public override void Hide()
        {
            animator.enabled = false;
        }

        public void ResetState()
        {
            animator.Rebind();
        }
    }
}
