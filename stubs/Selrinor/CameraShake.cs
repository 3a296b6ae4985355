// Stand-in for the Selrinor camera-shake package (not available here): only the members the game calls.
using System.Collections.Generic;
using UnityEngine;

namespace Selrinor
{
    public static class CameraShake
    {
        public enum ShakeType
        {
            CameraMatrix,
            LocalPosition
        }

        class Shake
        {
            public int Shakes;
            public Vector3 Offset;
            public float Distance, Speed, Decay, Time;
            public bool Scaled;
        }

        static readonly List<Shake> s_Shakes = new List<Shake>();
        static readonly Dictionary<Camera, Vector3> s_Applied = new Dictionary<Camera, Vector3>();

        static CameraShake()
        {
            EngineLoop.LateUpdating += Apply;
            EngineLoop.Resetting += () => { s_Shakes.Clear(); s_Applied.Clear(); };
        }

        /// <summary>Shakes every camera: numberOfShakes swings of positionOffset * distance, each one smaller by decay.</summary>
        public static void ShakeAll(ShakeType type, int numberOfShakes, Vector3 positionOffset, Vector3 rotationAmount, float distance, float speed, float decay, float uiShakeModifier, bool multiplyByTimeScale)
        {
            s_Shakes.Add(new Shake { Shakes = numberOfShakes, Offset = positionOffset, Distance = distance, Speed = speed, Decay = decay, Scaled = multiplyByTimeScale });
        }

        // A swing is half a sine period at the given speed (radians per second).
        static void Apply()
        {
            var offset = Vector3.zero;
            for (int i = s_Shakes.Count - 1; i >= 0; i--)
            {
                var s = s_Shakes[i];
                s.Time += s.Scaled ? Time.deltaTime : Time.unscaledDeltaTime;
                float phase = s.Time * s.Speed;
                int swing = (int)(phase / Mathf.PI);
                if (swing >= s.Shakes)
                {
                    s_Shakes.RemoveAt(i);
                    continue;
                }
                float amplitude = s.Distance * Mathf.Max(0, 1 - s.Decay * swing);
                offset += s.Offset * (Mathf.Sin(phase) * amplitude);
            }

            foreach (var camera in Object.FindObjectsOfType<Camera>())
            {
                s_Applied.TryGetValue(camera, out var before);
                camera.transform.localPosition += offset - before;
                s_Applied[camera] = offset;
            }
        }
    }
}
