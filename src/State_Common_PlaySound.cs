/*
 * On entering the state, plays the configured sound at the animator's position, also passing 1 and
 * the owning game object.
 */
using GARMERO;
using UnityEngine;

public class State_Common_PlaySound : StateMatchineBase
{
    public SoundDataNormal Sound;

    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);

        Sound.PlaySound(animator.transform.position, 1, _gameObject);
    }
}
