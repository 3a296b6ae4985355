/*
 * Wraps Unity's animator state callbacks so subclasses get OnEnter, OnUpdate and OnEnd only while
 * the state's normalized time lies in a configurable window, plus OnExit when the state is left.
 * OnStateEnter resolves the owning Logic object and scales the window by the state speed.
 * OnStateUpdate then drives TriggerUpdate at a fixed 60 Hz step from unscaled time. isEnter,
 * RunOnce_isRun and isEnd track progress through one pass and are cleared on exit, or on each loop
 * when isRepeat is set.
 */
using UnityEngine;

/// <summary>
/// 状态机惯例事件(重写过方便调用这一套)
/// </summary>
public abstract class StateMatchineBase : StateMachineBehaviour
{
    /// <summary>
    /// Layer index used for transition queries, separate from the layerIndex the Animator passes
    /// in.
    /// </summary>
    public int SelfLayer;
    public bool isEnter = false;
    /// <summary>
    /// When set, OnUpdate fires once per pass. OnStateEnter also forces it on for scaled windows
    /// 0.02 wide or narrower.
    /// </summary>
    [SerializeField] bool isRunOnce;
    /// <summary>
    /// Window in normalized time, where (0, 1) is the whole clip; it is multiplied by the state
    /// speed on entry.
    /// </summary>
    [SerializeField] Vector2 updateRange = new Vector2(0, 1);
    public bool isRepeat;
    public bool IncludeExitTranslation = true;
    public bool isExitInvokeEnd = false;
    public bool IncludeEnterTranslation = false;
    bool RunOnce_isRun;
    bool isEnd = false;
    // ---
    protected GameObject _gameObject;
    protected Transform _transform;
    Vector2 currentUpdateRange;
    /// <summary>
    /// Normalized time from the previous tick, compared to detect a loop wrap.
    /// </summary>
    float beforeNoramlized;
    const float FixedTimeStep = 0.016666668f;
    /// <summary>
    /// Unconsumed unscaled time carried from frame to frame.
    /// </summary>
    float _accumulatedTime;

    /// <summary>
    /// 状态开始
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateInfo"></param>
    /// <param name="layerIndex"></param>
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _gameObject = animator.gameObject.GetComponentInParent_C<Logic>().gameObject;
        _transform = _gameObject.transform;
        if (_transform == null)
        {
            // 如果为null
            Debug_M.LogErr("entityLogic IS NULL");
            return;
        }

        // With updateRange (0.2, 0.8) at speed 2, the window becomes (0.4, 1.6), matching the time
        // taken modulo the speed.
        currentUpdateRange = updateRange * stateInfo.speed;
        Vector2 range = currentUpdateRange;
        if (range.y - range.x <= 0.02f)
        {
            isRunOnce = true;
        }
        bool isRange = MyTools.MyMath.IsInRange(stateInfo.normalizedTime % stateInfo.speed, currentUpdateRange);

        // Entry fires here only if the window already holds the current time and the state is not
        // mid-transition, unless IncludeEnterTranslation allows the transition.
        if ((IncludeEnterTranslation || (!animator.IsInTransition(SelfLayer))) && isRange)
        {
            isEnter = true;
            OnEnter(animator, stateInfo, layerIndex);
        }


    }
    /// <summary>
    /// 状态更新
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateInfo"></param>
    /// <param name="layerIndex"></param>
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // A 0.04 s frame runs two ticks and carries about 0.0067 s forward. Every tick in one
        // frame sees the same stateInfo.
        _accumulatedTime += Time.unscaledDeltaTime;
        while (_accumulatedTime >= FixedTimeStep)
        {
            TriggerUpdate(animator, stateInfo, layerIndex);
            _accumulatedTime -= FixedTimeStep; // 减去固定时间步长
        }
    }
    private void TriggerUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        float normalizedTime = (stateInfo.normalizedTime % stateInfo.speed);
        bool isInTransition = animator.IsInTransition(SelfLayer);
        bool isTransitionToTheState = false;
        if (isInTransition)
        {
            // If the next state matches this one, the transition is entering it; otherwise it is
            // leaving.
            if (animator.GetNextAnimatorStateInfo(SelfLayer).fullPathHash == stateInfo.fullPathHash)
            {
                isTransitionToTheState = true;
            }
        }
        bool isrange = MyTools.MyMath.IsInRange(normalizedTime, currentUpdateRange);
        // 循环
        if (isRepeat && normalizedTime < beforeNoramlized)
        {
            isEnter = false;
            RunOnce_isRun = false;
            isEnd = false;
        }
        beforeNoramlized = normalizedTime;

        // 进入动画状态时归位
        if (isEnter == false)
        {
            if (isInTransition == false || IncludeEnterTranslation)
            {
                // Run-once enters as soon as the start is passed, even if the end is also passed,
                // so a narrow window missed between ticks still fires; its one update follows.
                if ((isRunOnce && !RunOnce_isRun && normalizedTime >= currentUpdateRange.x))
                {
                    isEnter = true;
                    OnEnter(animator, stateInfo, layerIndex);

                }
                else if ((!isRunOnce && isrange))
                {
                    isEnter = true;
                    OnEnter(animator, stateInfo, layerIndex);
                }
            }
        }
        // 实时更新
        if (isEnter)
        {

            // During a transition the single update waits until the matching Include flag allows
            // it. RunOnce_isRun stays false, so later ticks retry.
            if ((isRunOnce && !RunOnce_isRun && normalizedTime >= currentUpdateRange.x))
            {
                if (isInTransition)
                {

                    if (isTransitionToTheState && IncludeEnterTranslation)
                    {
                        OnUpdate(animator, stateInfo, layerIndex);
                        RunOnce_isRun = true;
                    }
                    else if (!isTransitionToTheState && IncludeExitTranslation)
                    {
                        OnUpdate(animator, stateInfo, layerIndex);
                        RunOnce_isRun = true;
                    }
                }
                else
                {
                    OnUpdate(animator, stateInfo, layerIndex);
                    RunOnce_isRun = true;
                }
            }
            else if (!isRunOnce && isrange)
            {
                OnUpdate(animator, stateInfo, layerIndex);
            }

            // 结束归位
            if ((!isrange) && (!isEnd))
            {
                if (isEnter == false)
                {
                    OnEnter(animator, stateInfo, SelfLayer);
                }
                OnEnd(animator, stateInfo, layerIndex);
                isEnd = true;

            }
        }
    }

    /// <summary>
    /// 状态结束
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateInfo"></param>
    /// <param name="layerIndex"></param>
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // OnEnter is called first if the window was never reached, so in this branch OnEnd follows
        // an OnEnter.
        if (isExitInvokeEnd)
        {
            if (isEnter == false)
            {
                OnEnter(animator, stateInfo, SelfLayer);
            }
            OnEnd(animator, stateInfo, layerIndex);
            isEnd = true;
        }
        // The flags are cleared before OnExit, so the next entry of the state starts a fresh pass.
        RunOnce_isRun = false;
        isEnter = false;
        isEnd = false;
        OnExit(animator, stateInfo, layerIndex);
    }
    #region 生命周期

    // 进入
    public virtual void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
    // 帧更新
    public virtual void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
    // 结束
    public virtual void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
    // 离开
    public virtual void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
    #endregion
}
