/*
 * While shown, listens to OnListenEvent through the injected MessagePipe subscriber and re-raises
 * OnListen for events from other speakers within ListenDistance. Hide disposes the subscription.
 */
using System;
using MessagePipe;
using UnityEngine;
using VContainer;

/// <summary>
/// 听到 ListenDistance 内别人发出的 OnListenEvent 时发出 OnListen
/// </summary>
public class UnitListen : UnitBase, IListenAble
{
    public float ListenDistance = 10;
    [Inject] private ISubscriber<OnListenEvent> _subscriber;
    private IDisposable _disposable;

    public event Action<OnListenEvent> OnListen;

    public override void Show()
    {
        // Disposing first means a repeated Show cannot leave two subscriptions alive.
        _disposable?.Dispose();
        _disposable = _subscriber.Subscribe(Hear);
    }

    public override void Hide()
    {
        _disposable?.Dispose();
        _disposable = null;
    }

    private void Hear(OnListenEvent listenEvent)
    {
        // Ignores events without a speaker and the object's own events; the distance limit is
        // inclusive.
        if (listenEvent.Speaker != null && listenEvent.Speaker != gameObject &&
            Vector3.Distance(listenEvent.Speaker.transform.position, transform.position) <= ListenDistance)
        {
            OnListen?.Invoke(listenEvent);
        }
    }
}
