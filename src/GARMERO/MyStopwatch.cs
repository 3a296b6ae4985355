/*
 * Measures scaled game time from Time.time: Start records the begin, Stop fixes the end, and
 * ElapsedTime keeps growing until Stop is called.
 */
using UnityEngine;

namespace GARMERO
{
    /// <summary>
    /// 以游戏时间(受 timeScale 影响)计时的秒表
    /// </summary>
    public class MyStopwatch
    {
        private float _beginTime;
        private float? _stopTime;

        public float ElapsedTime => (_stopTime ?? Time.time) - _beginTime;

        public static MyStopwatch Start()
        {
            return new MyStopwatch { _beginTime = Time.time };
        }

        public void Stop()
        {
            _stopTime = Time.time;
        }
    }
}
