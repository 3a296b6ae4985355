// Stand-in for UniTask's player-loop runner (not available here): waits queued until their frame-loop event.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    // FixedUpdate waits run on EngineLoop.FixedUpdating, Update on Updating, TimeUpdate (end of frame) on LateUpdating.
    // A wait queued while its event runs is looked at the next frame; a cancelled token fails it with OperationCanceledException.
    internal static class FrameQueue
    {
        sealed class Entry
        {
            public Promise Promise;
            public Func<bool> Ready;
            public CancellationToken Token;
        }

        static readonly List<Entry>[] s_Queues = { new List<Entry>(), new List<Entry>(), new List<Entry>() };

        static FrameQueue()
        {
            EngineLoop.FixedUpdating += () => Run(s_Queues[0]);
            EngineLoop.Updating += () => Run(s_Queues[1]);
            EngineLoop.LateUpdating += () => Run(s_Queues[2]);
            EngineLoop.Resetting += () =>
            {
                foreach (var queue in s_Queues) queue.Clear();
            };
        }

        public static UniTask Wait(PlayerLoopTiming timing, Func<bool> ready, CancellationToken token)
        {
            var promise = new Promise();
            s_Queues[(int)timing].Add(new Entry { Promise = promise, Ready = ready, Token = token });
            return new UniTask(promise);
        }

        static void Run(List<Entry> queue)
        {
            var batch = queue.ToArray();
            queue.Clear();
            foreach (var e in batch)
            {
                if (e.Token.IsCancellationRequested) e.Promise.Complete(new OperationCanceledException(e.Token));
                else if (e.Ready == null || e.Ready()) e.Promise.Complete();
                else queue.Add(e);
            }
        }
    }
}
