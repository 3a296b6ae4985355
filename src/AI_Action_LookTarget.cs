/*
 * Behavior-tree action that spawns a detection trigger at the body's mid point, and never
 * finishes. Each update keeps the trigger at that point and turned to the facing direction. Any
 * object the trigger reports becomes the current target. The trigger goes back to the pool on
 * death or in OnEnd; triggerObj is set to null so OnEnd doesn't return it a second time.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Action = BehaviorDesigner.Runtime.Tasks.Action;


[TaskCategory("Ai")]
public class AI_Action_LookTarget : Action
{
    public TriggerData triggerData;

    private IBodyPoint _bodyPoint;

    private IFaceAble _faceAble;

    private ITriggerObj triggerObj;

    private IDieAble _dieAble;

    private bool beginFind = false;
    private IHaveTarget _ihaveTarget;
    public override void OnStart()
    {

        beginFind = false;
        _ihaveTarget = gameObject.GetInterface<IHaveTarget>();
        _bodyPoint = gameObject.GetInterface<IBodyPoint>();
        // The flip component is stored as IFaceAble, which supplies the facing used for placement
        // and rotation.
        _faceAble = gameObject.GetInterface<IFlipAble>();
        _dieAble = gameObject.GetInterface<IDieAble>();
        SpawnTrigger();
        // On death the trigger goes back to the pool and is let go; OnEnd hands back one still held
        // and unsubscribes.
        _dieAble.OnDie += Ondie;
    }

    private void Ondie(DamageInfo damageInfo)
    {
        triggerData.BackToPool(triggerObj);
        triggerObj = null;
    }

    public override TaskStatus OnUpdate()
    {
        UpdateTrigerPos();


        return TaskStatus.Running;
    }

    private void SpawnTrigger()
    {
        // Spawned at the mid body point with the current facing, filtered by the combat attack
        // layer mask, and named after this object.
        triggerObj = triggerData.CreateTrigger(_bodyPoint.GetBodyPoint(BodyPointType.Mid).position, _faceAble.GetFace(), gameObject.ToolCombat().GetAttackLayerMask(), gameObject.name + ":LookTrigger");
        triggerObj.SubTriggerCallBack(OnTrigger);
        beginFind = true;
    }
    private void UpdateTrigerPos()
    {
        // Null after death or end, so a trigger already handed back to the pool is never moved.
        if (triggerObj != null)
        {
            GameObject triggerObj_GameObject = triggerObj.GetGameObject();
            Vector3 triggerPoint = _bodyPoint.GetBodyPoint(BodyPointType.Mid).position;

            triggerObj_GameObject.transform.position = triggerPoint;
            // Rotates toward Vector3.right scaled by the facing, so a facing of -1 points the
            // trigger left.
            triggerObj_GameObject.transform.rotation = MyTools.Angle.RotateToDirection(triggerObj_GameObject.transform.rotation, Vector3.right * _faceAble.GetFace());
        }

    }
    /// <summary>
    /// This parameter hides the task's own gameObject; it is the object that entered the trigger,
    /// not this one.
    /// </summary>
    void OnTrigger(GameObject gameObject)
    {
        _ihaveTarget.SetTarget(gameObject);
        Debug_M.Log("玩家进入");
    }

    public override void OnEnd()
    {
        base.OnEnd();
        _dieAble.OnDie -= Ondie;
        if (triggerObj != null)
        {
            // Unsubscribe before pooling so the reused trigger doesn't call back into this task.
            triggerObj.UnSubTriggerCallBack(OnTrigger);
            triggerData.BackToPool(triggerObj);
            triggerObj = null;
        }

    }
}
