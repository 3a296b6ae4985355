/*
 * When picked up, publishes an OnAddItemToEvent carrying this object's item data and the picker,
 * then raises OnPickedUp. Hide drops those listeners.
 */
using System;
using MessagePipe;
using UnityEngine;
using VContainer;

/// <summary>
/// 被拾取时把自己的物品送给拾取者（OnAddItemToEvent），再发出 OnPickedUp
/// </summary>
public class UnitPickedAble : UnitBase, IPickedAble
{
    [Inject] private IPublisher<OnAddItemToEvent> _addItemTo;

    public event Action<GameObject> OnPickedUp;

    public override void Hide()
    {
        OnPickedUp = null;
    }

    public void PickedUp(GameObject picker)
    {
        _addItemTo.Publish(new OnAddItemToEvent(gameObject.GetActiveItemData(), picker));
        OnPickedUp?.Invoke(picker);
    }
}
