/*
 * Maps a BodyPointType value to a Transform on the implementing object.
 */
using UnityEngine;

public interface IBodyPoint
{
    Transform GetBodyPoint(BodyPointType bodyPointType);
}
