/*
 * Animation contract: a TimeScale, PlayAnimation by name, by float parameter or by bool parameter,
 * and an Animator rebind that takes an optional controller.
 */
using UnityEngine;

public interface IPlayAnimation
{
    float TimeScale { get; set; }
    void PlayAnimation(string animationName);
    void PlayAnimation(string floatName, float value);
    void PlayAnimation(string boolName, bool value);
    void ReBindAnimator(RuntimeAnimatorController runtimeAnimatorController = null);
}
