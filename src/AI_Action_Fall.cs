/*
 * Behavior-tree action that disables walking and casts FindGroundRay from the local position to
 * find the nearest ground point. It then lowers the object by fallSpeed units per second until it
 * is within 0.2 units above that point.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Action = BehaviorDesigner.Runtime.Tasks.Action;


[TaskCategory("Ai")]
public class AI_Action_Fall : Action
{
    public RayData FindGroundRay;

    public float fallSpeed = 1;



    private Vector3 groundPoint;
    public override void OnStart()
    {
        base.OnStart();

        gameObject.TryGetInterfaceRunAction<IWalkAble>(walkAble => walkAble.DisableMovement());
        FindGroundRay.Shoot3DGetNear(transform.localPosition, out RayHitData distanceRacastHit);
        groundPoint = distanceRacastHit.HitPoint;

    }

    public override TaskStatus OnUpdate()
    {
        transform.localPosition += Vector3.down * Time.deltaTime * fallSpeed;
        // Example: with fallSpeed 1, starting 2 units above the ground takes about 1.8 seconds.
        if (transform.localPosition.y - groundPoint.y <= 0.2f)
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Running;
    }
}
