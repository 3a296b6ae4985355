// Stand-in for UniTask's async method builders (not available here): let async UniTask / UniTask<T> / UniTaskVoid methods run.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    internal static class StateMachineBox
    {
        sealed class Box
        {
            public IAsyncStateMachine Machine;
            public void MoveNext() => Machine.MoveNext();
        }

        // Boxes the state machine at its first real wait; the builder (inside it) keeps the resume delegate.
        public static System.Action MoveNext<TStateMachine>(ref System.Action cached, ref TStateMachine stateMachine)
            where TStateMachine : IAsyncStateMachine
        {
            if (cached != null) return cached;
            // Each async call that suspends makes a new Box, which stays alive only through the
            // cached delegate and is never reused for another call. UniTask instead rents its
            // state-machine runner from a pool and returns it once the result has been taken.
            var box = new Box();
            cached = box.MoveNext;
            box.Machine = stateMachine;
            return cached;
        }
    }

    public struct AsyncUniTaskMethodBuilder
    {
        Promise m_Promise;
        System.Action m_MoveNext;

        public static AsyncUniTaskMethodBuilder Create() => default;
        public UniTask Task => new UniTask(m_Promise);
        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => stateMachine.MoveNext();
        public void SetStateMachine(IAsyncStateMachine stateMachine) { }
        public void SetResult() => m_Promise?.Complete();
        public void SetException(Exception exception) => (m_Promise ??= new Promise()).Complete(exception);

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            m_Promise ??= new Promise();
            awaiter.OnCompleted(StateMachineBox.MoveNext(ref m_MoveNext, ref stateMachine));
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            m_Promise ??= new Promise();
            awaiter.UnsafeOnCompleted(StateMachineBox.MoveNext(ref m_MoveNext, ref stateMachine));
        }
    }

    public struct AsyncUniTaskMethodBuilder<T>
    {
        Promise<T> m_Promise;
        System.Action m_MoveNext;
        T m_Result;

        public static AsyncUniTaskMethodBuilder<T> Create() => default;
        public UniTask<T> Task => new UniTask<T>(m_Promise, m_Result);
        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => stateMachine.MoveNext();
        public void SetStateMachine(IAsyncStateMachine stateMachine) { }
        public void SetException(Exception exception) => (m_Promise ??= new Promise<T>()).Complete(exception);

        public void SetResult(T result)
        {
            if (m_Promise == null)
            {
                m_Result = result;
                return;
            }
            m_Promise.Result = result;
            m_Promise.Complete();
        }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            m_Promise ??= new Promise<T>();
            awaiter.OnCompleted(StateMachineBox.MoveNext(ref m_MoveNext, ref stateMachine));
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            m_Promise ??= new Promise<T>();
            awaiter.UnsafeOnCompleted(StateMachineBox.MoveNext(ref m_MoveNext, ref stateMachine));
        }
    }

    // Fire and forget: nothing awaits it, so an error other than cancellation is logged.
    public struct AsyncUniTaskVoidMethodBuilder
    {
        System.Action m_MoveNext;

        public static AsyncUniTaskVoidMethodBuilder Create() => default;
        public UniTaskVoid Task => default;
        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => stateMachine.MoveNext();
        public void SetStateMachine(IAsyncStateMachine stateMachine) { }
        public void SetResult() { }

        public void SetException(Exception exception)
        {
            if (!(exception is OperationCanceledException)) Debug.LogException(exception);
        }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine =>
            awaiter.OnCompleted(StateMachineBox.MoveNext(ref m_MoveNext, ref stateMachine));

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine =>
            awaiter.UnsafeOnCompleted(StateMachineBox.MoveNext(ref m_MoveNext, ref stateMachine));
    }
}
