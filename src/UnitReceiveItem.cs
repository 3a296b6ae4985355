/*
 * While shown, listens for OnAddItemToEvent messages through an injected MessagePipe subscriber.
 * When an event names this GameObject as Needer, the item is added to the IItemBag on the same
 * object Amount times.
 */
using MessagePipe;
using GARMERO;
using GARMERO.Item;
using System;
using UnityEngine;
using VContainer;


    public struct OnAddItemToEvent
    {
    public readonly ActiveItemData activeItem;
        public readonly GameObject Needer;
        public readonly int Amount;


        public OnAddItemToEvent(ActiveItemData activeItem, GameObject needer, int? amount = null)
        {
            this.activeItem = activeItem;
            Needer = needer;
            // A null amount means 1. The clamp then keeps it within 1 to 10000, so 0 or -5 become
            // 1 and 25000 becomes 10000.
            Amount = amount is null ? 1 : amount.Value;
            Amount = Mathf.Clamp(Amount, 1, 10000);
        }
    }

    public class UnitReceiveItem : UnitBase ,IReceive<ActiveItemData>
    {
        [Inject]
        ISubscriber<OnAddItemToEvent> _onGetItemEvent;
        [Inject]
        ItemManager _itemManager;
        [Inject]
        DaveGameData _gameData;
        [Inject]
        LogicManager _logicManager;
        IDisposable _disposable;
        IItemBag _itemBag;

        private void Awake()
        {
            // The bag is looked up once here. Without an IItemBag, Receive drops every item after
            // the debug log.
            _itemBag=gameObject.GetInterface<IItemBag>();
        }

        public override void Show()
        {
            _disposable = _onGetItemEvent.Subscribe(OnGetItemEvent);
        }

        public override void Hide()
        {
            if (_disposable != null)
            {
                _disposable.Dispose();
                // Clearing the handle makes a repeated Hide skip disposal.
                _disposable = null;
            }
        }

        public void Receive(ActiveItemData thing)
        {
       
            Debug_M.Log(gameObject.name+" : Receive : "+thing.ItemData.ItemName);

            if (_itemBag == null)
            {
                return;
            }

            _itemBag.AppendItem(thing);

        }


        void OnGetItemEvent(OnAddItemToEvent onAddItemToEvent)
        {
            // Every subscribed instance receives every event, so this check keeps only the events
            // aimed at this object.
            if (onAddItemToEvent.Needer == gameObject)
            {
            Debug_M.Log($"ReceiveThing:{onAddItemToEvent.activeItem.ItemData.ItemName},amount:{onAddItemToEvent.Amount}");
                for (int i = 0; i < onAddItemToEvent.Amount; i++)
                {
                    // The same ActiveItemData instance is appended once per count, so an Amount of
                    // 3 appends it three times.
                    Receive(onAddItemToEvent.activeItem);
                }
            }
        }
    }
