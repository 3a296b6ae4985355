/*
 * A pooled ground pickup that shows its item's sprite and returns itself to the LogicManager pool
 * once it is picked up or paused. OnShow subscribes to the IPickedAble event on the same
 * GameObject, so that component must be present when the logic is shown.
 */
using GARMERO;
using GARMERO.Item;
using UnityEngine;
using VContainer;

public class GroundItem_PickAble :Logic, IActiveItemData
{
    ActiveItemData _activeItemData;
    [SerializeField] SpriteRenderer _spriteRenderer;
    [Inject]LogicManager _logicManager;

    public ActiveItemData ActiveData {
        get => _activeItemData;
        set
        {
            _activeItemData = value;
            if (_spriteRenderer != null)
            {
                _spriteRenderer.sprite = value.ItemData.ItemSprite;
            }
        }
    }

    protected override void OnInit()
    {
    }

    protected override void OnShow()
    {
        gameObject.GetInterface<IPickedAble>().OnPickedUp += OnPicked;
    }

    protected override void OnHide()
    {

    }

    void OnPicked(GameObject picker)
    {
        ToLogicPool();
    }

    void ToLogicPool()
    {
        _logicManager.BackToLogicPool(gameObject);
    }

    /// <summary>
    /// Pausing returns the pickup to the pool exactly as a pickup does.
    /// </summary>
    protected override void OnPause()
    {
        ToLogicPool();
    }

    protected override void OnResume()
    {

    }



}
