/*
 * Changes a unit's look and behaviour according to its health fraction. Show subscribes to health
 * changes and applies the current state at once. Each change divides health by max health and
 * applies every state whose inclusive [x, y] range contains the result. Applying a state can swap
 * the sprite, toggle the collider, invoke a UnityEvent and play a sound.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using GARMERO.GameProgress;

public interface IHealthState
{

}

public class UnitHealthState :UnitBase,IHealthState
{
    [Serializable]
    public struct HealthState
    {
        public Vector2 NormalizedHealth;
        public Sprite sprite;
        public bool IsAction;
        public UnityEvent Action;
        public bool ShowCollider;
        public SoundData SoundData;
    }

    //血量百分比所对应的状态
    [Header("单位血量从小到大")]
    [SerializeField]
    private HealthState[] AllState;

    IHealth ihealth;

    [SerializeField]
    SpriteRenderer _spriteRenderer;

    [SerializeField]
    Collider2D _collider;

    public float current_health_normalize;
    public override void Show()
    {
        ihealth = gameObject.GetInterface<IHealth>();
        ihealth.CurrentHealth.OnValueChanged += HealthChange;
        HealthChange(ihealth.CurrentHealth.Value);
    }

    private void HealthChange(int health)
    {
        // For example, 30 of 120 health gives 0.25.
        current_health_normalize = health * 1f / ihealth.MaxHealth * 1f;
        Debug_M.Log($"health_normalize:{current_health_normalize}");
        ResetState();
    }

    public void ResetState()
    {
        foreach (HealthState state in AllState)
        {
            HealthState nowstate = state;
            // All matching states run in array order, so on a shared boundary both apply and the
            // later sprite stays; with [0,0.5] and [0.5,1], a value of 0.5 runs both.
            if (current_health_normalize <= nowstate.NormalizedHealth.y && current_health_normalize >= nowstate.NormalizedHealth.x)
            {
                SetNowState(nowstate);
            }
        }
    }
    private void SetNowState(HealthState healthState)
    {
        if (healthState.sprite != null)
            _spriteRenderer.sprite = healthState.sprite;//是否换图

        // The collider is toggled only when one is assigned and the object has a parent.
        if(_collider!=null&&transform.parent!=null)
        {
            if (healthState.ShowCollider)
            {
                _collider.enabled = true;
            }
            else {
                _collider.enabled = false;
            }
        }
        healthState.Action?.Invoke();

        healthState.SoundData?.PlaySound(transform.position);

    }

    public override void Hide()
    {
    }
}
