/*
 * Temporarily locks the camera and the play area when something first enters this trigger. Limit
 * focuses the camera on NewCameraRange and passes it the distance between the two walls as a
 * width. It then turns both walls on, starts every attached IProgress for LimitDuration seconds,
 * and starts a countdown. When the countdown ends, CancleLimit clears the focus, hides the walls
 * and stops the progresses. In the editor, the gizmo pass moves the walls onto the edges of
 * NewCameraRange.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using GARMERO;
using UnityEngine;

public class CameraLimmitArea : MonoBehaviour
{
    public BoxCollider NewCameraRange;
    private bool isEnter;
    public BoxCollider LeftWall;
    public BoxCollider RightWall;
    private bool isCancle=false;
    public float RemainingTime;
    public List<GameObject> Progresses;
    public float LimitDuration=5;
    public float LimitSmooth=0.05f;
    /// <summary>
    /// Both walls stay hidden until Limit turns them on, so the area only blocks movement while the
    /// lock is running.
    /// </summary>
    private void Awake()
    {
        LeftWall.gameObject.SetActive(false);
        RightWall.gameObject.SetActive(false);
    }


    private void OnTriggerEnter(Collider other)
    {
        // isEnter is never reset, so the lock fires once per component lifetime, whichever
        // collider enters first.
        if (isEnter)
        {
            return;
        }
        Limit();
        isEnter = true;
    }

    public void Limit()
    {
        // The width is the distance between the walls on x: walls at x = -8 and x = 12 give 20.
        Logic_Camera.Instance.FocosArea(NewCameraRange,LimitSmooth,Mathf.Abs(RightWall.transform.position.x-LeftWall.transform.position.x));
        LeftWall.gameObject.SetActive(true);
        RightWall.gameObject.SetActive(true);
        foreach (var item in Progresses)
        {
            // Entries without an IProgress component are skipped.
            var progress=item.GetComponent<IProgress>();
            if (progress != null)
            {
                progress.StartProgress(LimitDuration);
            }
        }
        
        // Forget starts the countdown without waiting for it, so Limit returns at once and
        // CancleLimit runs later from Timing.
        Timing().Forget();
    }

    public void CancleLimit()
    {
        Logic_Camera.Instance.ClearFocos(0.05f);
        LeftWall.gameObject.SetActive(false);
        RightWall.gameObject.SetActive(false);
        foreach (var item in Progresses)
        {
            var progress = item.GetComponent<IProgress>();
            if (progress != null)
            {
                progress.StopProgress();
            }
        }
        
    }

    async UniTask Timing()
    {
        var beginTime = Time.time;
        // The loop ends when LimitDuration has passed, when isCancle is set, or when the
        // current-scene token reports cancellation.
        while (Time.time - beginTime < LimitDuration && isCancle == false && GlobalCancel.GetNotCancle(GlobalCancel.TockenType.NowScene))
        {
            // With LimitDuration 5 and 1.5 s elapsed, RemainingTime is 3.5.
            RemainingTime = LimitDuration - (Time.time - beginTime);
            await UniTask.Yield(PlayerLoopTiming.Update, GlobalCancel.GetTocken(GlobalCancel.TockenType.NowScene));
        }
        // Whichever loop condition ended the wait, the lock is undone here.
        CancleLimit();
    }
    private void OnDrawGizmos()
    {
        // Each edge is the range's transform x plus or minus half of size.x: a centre of 10 and a
        // size of 20 put the walls at 0 and 20.
        var leftpos = NewCameraRange.transform.position.x - NewCameraRange.size.x / 2;
        LeftWall.transform.position = new Vector3(leftpos, LeftWall.transform.position.y, LeftWall.transform.position.z);
        var rightpos = NewCameraRange.transform.position.x + NewCameraRange.size.x / 2;
        RightWall.transform.position = new Vector3(rightpos, RightWall.transform.position.y, RightWall.transform.position.z);
        //画条线
        var areaPos = transform.position;
        Gizmos.color = Color.white;
        Gizmos.DrawLine(new Vector3(leftpos, areaPos.y + 10, areaPos.z),
            new Vector3(leftpos, areaPos.y - 10, areaPos.z));
        Gizmos.DrawLine(new Vector3(rightpos, areaPos.y + 10, areaPos.z),
            new Vector3(rightpos, areaPos.y - 10, areaPos.z));
    }
    
}
