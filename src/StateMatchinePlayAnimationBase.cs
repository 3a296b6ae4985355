/*
 * Adds the animator and the owning object's IPlayAnimation interface to the base entry logic, for
 * subclasses that trigger animation playback.
 */
using UnityEngine;
/// <summary>
/// 动作机子继承镜像，支持动作单元调用动画播放接口
/// </summary>
public abstract class StateMatchinePlayAnimationBase : StateMatchineBase
{
    protected IPlayAnimation ItgPlayAnimation;
    protected Animator _animator;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // This is set before the base call so that an OnEnter fired from it can already use
        // _animator. ItgPlayAnimation is only assigned afterwards.
        _animator = animator;
        base.OnStateEnter(animator, stateInfo, layerIndex);
        // 获取动作起始动画播放接口
        if (_gameObject.TryGetInterface<IPlayAnimation>(out IPlayAnimation itg))
        {
            ItgPlayAnimation = itg;
        }
        else
        {
            Debug.Log($"没有找到iUnitAnimation单元接口");
        }
    }
}
