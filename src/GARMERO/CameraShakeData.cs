using UnityEngine;

namespace GARMERO
{
    /// <summary>
    /// The GARMERO-named twin of the global CameraShakeData, usable wherever that one is.
    /// </summary>
    [CreateAssetMenu(fileName = "CameraShakeData", menuName = "GARMEROFrame/Camera/GARMERO CameraShakeData", order = 2)]
    public class CameraShakeData : global::CameraShakeData
    {
    }
}
