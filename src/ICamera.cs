/*
 * Camera contract: set a GameObject to follow, and run a shake described by CameraShakeData.
 */
using GARMERO;
using UnityEngine;

public interface ICamera
{
    void SetFollow(GameObject target);
    void ShakeCamera(CameraShakeData shakeData);
}
