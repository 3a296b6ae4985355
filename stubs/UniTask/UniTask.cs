// Stand-in for Cysharp's UniTask (not available here): awaitable waits that resume inside the engine's frame loop.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    // The value is the index of the frame-loop queue (see FrameQueue).
    public enum PlayerLoopTiming
    {
        FixedUpdate = 0,
        Update = 1,
        TimeUpdate = 2
    }

    // A pending result; its continuations run at once, on the thread that completes it.
    internal class Promise
    {
        System.Action m_Continuation;
        public bool IsCompleted { get; private set; }
        public Exception Error { get; private set; }

        public void Complete(Exception error = null)
        {
            IsCompleted = true;
            Error = error;
            var continuation = m_Continuation;
            m_Continuation = null;
            continuation?.Invoke();
        }

        /// <summary>
        /// Any number of continuations can be added, and the result can be read again after
        /// completion, so a UniTask in this stub can be awaited more than once. UniTask's own
        /// pooled tasks may be awaited only once.
        /// </summary>
        public void OnCompleted(System.Action continuation)
        {
            if (IsCompleted) continuation();
            else m_Continuation += continuation;
        }

        public void Check()
        {
            if (Error != null) ExceptionDispatchInfo.Capture(Error).Throw();
        }

        // Forget(): cancellation is swallowed, any other error is logged.
        public static void Forget(Promise promise) => promise?.OnCompleted(() =>
        {
            if (promise.Error != null && !(promise.Error is OperationCanceledException)) Debug.LogException(promise.Error);
        });
    }

    internal sealed class Promise<T> : Promise
    {
        public T Result;
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder))]
    public readonly struct UniTask
    {
        readonly Promise m_Promise;

        internal UniTask(Promise promise) => m_Promise = promise;

        public static UniTask CompletedTask => default;

        public Awaiter GetAwaiter() => new Awaiter(m_Promise);

        public void Forget() => Promise.Forget(m_Promise);

        public static UniTask Yield(PlayerLoopTiming timing = PlayerLoopTiming.Update, CancellationToken cancellationToken = default) =>
            FrameQueue.Wait(timing, null, cancellationToken);

        public static UniTask WaitForFixedUpdate(CancellationToken cancellationToken = default) =>
            FrameQueue.Wait(PlayerLoopTiming.FixedUpdate, null, cancellationToken);

        /// <summary>
        /// A negative delay is not rejected here: its end time has already passed, so the wait
        /// completes at the next run of its queue. UniTask's Delay throws
        /// ArgumentOutOfRangeException for a negative delay instead.
        /// </summary>
        public static UniTask Delay(int millisecondsDelay, bool ignoreTimeScale = false, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update, CancellationToken cancellationToken = default) =>
            WaitForSeconds(millisecondsDelay / 1000f, ignoreTimeScale, delayTiming, cancellationToken);

        public static UniTask Delay(TimeSpan delayTimeSpan, bool ignoreTimeScale = false, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update, CancellationToken cancellationToken = default) =>
            WaitForSeconds((float)delayTimeSpan.TotalSeconds, ignoreTimeScale, delayTiming, cancellationToken);

        // Resumes on the first frame at which Time.time (or Time.unscaledTime) has moved on by duration.
        public static UniTask WaitForSeconds(float duration, bool ignoreTimeScale = false, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update, CancellationToken cancellationToken = default)
        {
            float end = Now(ignoreTimeScale) + duration;
            return FrameQueue.Wait(delayTiming, () => Now(ignoreTimeScale) >= end, cancellationToken);
        }

        static float Now(bool unscaled) => unscaled ? Time.unscaledTime : Time.time;

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            readonly Promise m_Promise;
            internal Awaiter(Promise promise) => m_Promise = promise;
            public bool IsCompleted => m_Promise == null || m_Promise.IsCompleted;
            public void GetResult() => m_Promise?.Check();
            public void OnCompleted(System.Action continuation) => m_Promise.OnCompleted(continuation);
            public void UnsafeOnCompleted(System.Action continuation) => m_Promise.OnCompleted(continuation);
        }
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder<>))]
    public readonly struct UniTask<T>
    {
        readonly Promise<T> m_Promise;
        readonly T m_Result;

        internal UniTask(Promise<T> promise, T result)
        {
            m_Promise = promise;
            m_Result = result;
        }

        public Awaiter GetAwaiter() => new Awaiter(this);

        public void Forget() => Promise.Forget(m_Promise);

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            readonly UniTask<T> m_Task;
            internal Awaiter(UniTask<T> task) => m_Task = task;
            public bool IsCompleted => m_Task.m_Promise == null || m_Task.m_Promise.IsCompleted;
            public void OnCompleted(System.Action continuation) => m_Task.m_Promise.OnCompleted(continuation);
            public void UnsafeOnCompleted(System.Action continuation) => m_Task.m_Promise.OnCompleted(continuation);

            public T GetResult()
            {
                if (m_Task.m_Promise == null) return m_Task.m_Result;
                m_Task.m_Promise.Check();
                return m_Task.m_Promise.Result;
            }
        }
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskVoidMethodBuilder))]
    public readonly struct UniTaskVoid
    {
        public void Forget() { }
    }
}
