/*
 * Holds one target GameObject with a getter and a setter, plus an OnTargetChanged event passing a
 * GameObject.
 */
using System;
using UnityEngine;

public interface IHaveTarget
{
    event Action<GameObject> OnTargetChanged;
    GameObject GetTarget();
    void SetTarget(GameObject target);
}
