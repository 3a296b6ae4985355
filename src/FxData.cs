using System;
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using UnityEngine;

/// <summary>
/// Effect asset: PlayFx takes an instance of FxPrefab from the pool at the position, runs BeginFx
/// and gives the instance back after Duration (or when BeginFx ends, if later).
/// </summary>
[CreateAssetMenu(fileName = "FxData", menuName = "GARMEROFrame/Fx/FxData", order = 1)]
public class FxData : ScriptDataBase
{
    public GameObject FxPrefab;
    public float Duration = 1;

    public void PlayFx(Vector3 position, Vector3 direction = default, Transform parent = null, Action onEnd = null)
    {
        RunFx(position, direction, parent, onEnd).Forget();
    }

    private async UniTaskVoid RunFx(Vector3 position, Vector3 direction, Transform parent, Action onEnd)
    {
        var fxInstance = GameEntry.ObjectPoolManager.SpawnObject(FxPrefab, position);
        if (parent != null)
        {
            fxInstance.transform.SetParent(parent, true);
        }
        var endTime = Time.time + Duration;
        try
        {
            await BeginFx(fxInstance, direction, position);
            while (Time.time < endTime && GlobalCancel.GetNotCancle(GlobalCancel.TockenType.Fx))
            {
                await UniTask.Yield(PlayerLoopTiming.Update, GlobalCancel.GetTocken(GlobalCancel.TockenType.Fx));
            }
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            onEnd?.Invoke();
            if (fxInstance != null)
            {
                GameEntry.ObjectPoolManager.BackToPool(fxInstance);
            }
        }
    }

    /// <summary>
    /// Places the instance and turns it to the direction's side on x; subclasses animate it after.
    /// </summary>
    protected virtual UniTask BeginFx(GameObject fxInstance, Vector3 dir, Vector3? pos)
    {
        if (pos.HasValue)
        {
            fxInstance.transform.position = pos.Value;
        }
        if (dir.x != 0)
        {
            var scale = fxInstance.transform.localScale;
            scale.x = Mathf.Abs(scale.x) * Mathf.Sign(dir.x);
            fxInstance.transform.localScale = scale;
        }
        return UniTask.CompletedTask;
    }
}

public static class FxDataExtension
{
    public static void PlayFxes(this FxData[] fxDatas, Vector3 position, Vector3 direction = default, Transform parent = null)
    {
        if (fxDatas == null)
        {
            return;
        }
        foreach (var fx in fxDatas)
        {
            fx?.PlayFx(position, direction, parent);
        }
    }
}
