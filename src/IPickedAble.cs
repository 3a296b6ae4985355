/*
 * Pick-up contract: PickedUp takes the picker, and OnPickedUp passes a GameObject.
 */
using System;
using UnityEngine;

public interface IPickedAble
{
    event Action<GameObject> OnPickedUp;
    void PickedUp(GameObject picker);
}
