using GARMERO.GameProgress;
using Selrinor;
using UnityEngine;

namespace GARMERO
{
    /// <summary>
    /// 相机震动数据，Logic_Camera.ShakeCamera 把它交给 CameraShake.ShakeAll
    /// </summary>
    [CreateAssetMenu(fileName = "CameraShakeData", menuName = "GARMEROFrame/Camera/CameraShakeData", order = 1)]
    public class CameraShakeData : ScriptDataBase
    {
        public CameraShake.ShakeType ShakeType;
        public int NumberOfShakes = 2;
        public Vector3 ShakeAmount = Vector3.one;
        public Vector3 RotationAmount = Vector3.one;
        public float Distance = 0.1f;
        public float Speed = 50;
        public float Decay = 0.2f;
        public float UiShakeModifier = 1;
        public bool MultiplyByTimeScale = true;
    }
}
