/*
 * Effect that runs after the base effect has started. It records the instance's scale, position,
 * rotation and child sprite colour. Over Duration it moves the instance by EndOffsePos and rotates
 * it by EndEuler, while lerping scale to EndScale and alpha to EndAlpha. The loop stops when time
 * is up, when the instance is destroyed or inactive, or when the effect token is cancelled.
 */
using System;
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using UnityEngine;
using Object = System.Object;
[CreateAssetMenu(fileName = "TransformDeltaFx_D", menuName = "GameMain/Fx/TransformDeltaFx_D", order = 1)]
public class TransformDeltaFx_D : FxData
{
    public Vector3 EndOffsePos;
    public float EndScale;
    public Vector3 EndEuler;
    public float EndAlpha;


    protected override async UniTask BeginFx(GameObject fxInstance, Vector3 dir, Vector3? pos)
    {
        await base.BeginFx(fxInstance, dir, pos);
        var defaultScale = fxInstance.transform.localScale;
        var startPosition = fxInstance.transform.position;
        var startRotation = fxInstance.transform.eulerAngles;
        var spriteRenderer = fxInstance.GetComponentInChildren_C<SpriteRenderer>();
        var defaultColor = spriteRenderer.color;
        var nextTime = Duration + Time.time;
        fxInstance.SetActive(true);
        try
        {
            while (fxInstance != null && Time.time <= nextTime && fxInstance.activeInHierarchy && GlobalCancel.GetNotCancle(GlobalCancel.TockenType.Fx))
            {
                // timeParam rises from 0 to 1; with Duration 2 and 0.5 seconds left, it is 0.75.
                var timeParam =  1 - (nextTime - Time.time) / Duration;
                fxInstance.transform.position = Vector3.Lerp(startPosition, startPosition + EndOffsePos, timeParam);
                fxInstance.transform.localScale = Vector3.Lerp(defaultScale, Vector3.one * EndScale, timeParam);
                fxInstance.transform.eulerAngles = Vector3.Lerp(startRotation, startRotation + EndEuler, timeParam);
                // Alpha lerps from the recorded start colour, so each frame's value does not
                // compound on the last.
                spriteRenderer.color = spriteRenderer.color.SetAlpha(Mathf.Lerp(defaultColor.a, EndAlpha, timeParam));
                await UniTask.Yield(PlayerLoopTiming.Update, GlobalCancel.GetTocken(GlobalCancel.TockenType.Fx));
            }
        }
        finally
        {
            // Scale and colour go back to their start values, also when cancelled, so the pooled
            // instance can be reused; position and rotation are not reset.
            fxInstance.transform.localScale = defaultScale;
            spriteRenderer.color = defaultColor;
        }
    }
}
