/*
 * Picks the upper-body follow-up animation once per pass through the state, checking on enter, on
 * each update and on exit. While a wound, caught or death buff is present, it plays hold_gun_idle
 * without latching. While melee is held, it waits. Otherwise it plays the progress event reached
 * by the state's normalized time and then latches.
 */
using System.Collections.Generic;
using GARMERO;
using UnityEngine;

public class State_Player_Upper_OrderAttackWave : StateMatchinePlayAnimationBase
{
    private bool isTriggerWave;
    public int AimPriority;
    public int AimLayer;

    /// <summary>
    /// Scanned from the end, so with ascending times the latest threshold reached wins. For
    /// example, times 0.2 and 0.6 at progress 0.7 play the second event.
    /// </summary>
    [SerializeField] private List<PrograssEvent> _prograssEvents;

    [System.Serializable]
    private struct PrograssEvent
    {
        public float normalizedTime;
        public string trigger_animation;
    }

    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        OrderChargeAttack();
    }

    public override void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnUpdate(animator, stateInfo, layerIndex);

        OrderChargeAttack();
    }

    public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnExit(animator, stateInfo, layerIndex);
        // Gives the check one last run before the latch is cleared, so leaving the state with
        // melee released still plays an event.
        OrderChargeAttack();
        isTriggerWave = false;
    }

    private void OrderChargeAttack()
    {
        if (isTriggerWave)
        {
            return;
        }

        //呻吟，时被物，和死亡全部不让出攻击导致站立动画
        if (_gameObject.HasBuff(BuffType.Buff_PlayerWound) || _gameObject.HasBuff(BuffType.Buff_PlayerBeCatched) ||
            _gameObject.HasBuff(BuffType.Buff_PlayerDie))
        {
            if (ItgPlayAnimation != null)
            {
                ItgPlayAnimation.PlayAnimation("hold_gun_idle");
            }

            return;
        }

        if (GameEntry.InputManager.PlayerInput.IsMelee)
        {
            return;
        }

        // If progress is below every threshold, nothing plays, but the latch below is still set.
        for (int i = _prograssEvents.Count - 1; i >= 0; i--)
        {
            if (_animator.GetCurrentAnimatorStateInfo(SelfLayer).normalizedTime >=
                _prograssEvents[i].normalizedTime)
            {
                if (ItgPlayAnimation != null)
                {
                    ItgPlayAnimation.PlayAnimation(_prograssEvents[i].trigger_animation);
                }
                break;
            }
        }

        isTriggerWave = true;
    }
}
