/*
 * Exposes one OnListen event that carries an OnListenEvent.
 */
using System;

public interface IListenAble
{
    event Action<OnListenEvent> OnListen;
}
