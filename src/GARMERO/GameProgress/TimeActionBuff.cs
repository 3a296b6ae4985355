/*
 * Runs a timed buff. It reports Start, then Running once per Interval seconds until the stopwatch
 * reaches Duration, and End from the finally block, so End still fires when the buff token cancels
 * the delay and the await throws.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace GARMERO.GameProgress
{
    [CreateAssetMenu(fileName = "TimeActionBuff", menuName = "GARMEROFrame/Buff/TimeActionBuff", order = 1)]
    public class TimeActionBuff : BuffData
    {
        public override async UniTask  BeginBuff(HolderData holderData)
        {
            MyStopwatch stopwatch = MyStopwatch.Start();
            holderData.OnPlaying?.Invoke(PlayState.Start);
            try
            {
                while (stopwatch.ElapsedTime<Duration)
                {
                    holderData.OnPlaying?.Invoke(PlayState.Running);
                    // Running fires before each wait, so the first report comes at once.
                    await UniTask.Delay(TimeSpan.FromSeconds(Interval), false,
                        PlayerLoopTiming.Update, GlobalCancel.GetTocken(GlobalCancel.TockenType.Buff));
                }
            }
            finally
            {
                holderData.OnPlaying?.Invoke(PlayState.End);
                stopwatch.Stop();
            }
        }
    }
}
