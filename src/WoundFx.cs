/*
 * Fades a UI Image in the spawned effect across the effect's Duration. It sets alpha to 0, fades
 * in, holds, fades out, and then waits the full Duration. For example, Duration 2 with scales 0.1,
 * 0.8 and 0.1 gives 0.2 s in, 1.6 s hold and 0.2 s out.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using GARMERO;
using GARMERO.GameProgress;
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu( fileName = "WoundFx", menuName = "GARMEROFrame/Fx/WoundFx", order = 1)]
public class WoundFx : FxData
{
    public float ShowFadeTimeScale;
    public float StayTimeScale=0.8f;
    public float DisappearTimeScale=0.1f;

    protected async override UniTask BeginFx(GameObject fxInstance, Vector3 dir, Vector3? pos)
    {
        var showtime = Duration * ShowFadeTimeScale;
        var durtime = Duration * StayTimeScale;
        var disappearTime = Duration * DisappearTimeScale;

        await base.BeginFx(fxInstance, dir, pos);
        Image image = fxInstance.GetComponentInChildren_C<Image>();
        DOTween.Sequence().Append(image.DOFade(0,0)).Append(image.DOFade(1, showtime)).AppendInterval(durtime).Append(image.DOFade(0,disappearTime)).Play();

        
        // This wait ignores the scales, so scales that sum to more than 1 leave the fade running
        // after the method returns.
        await UniTask.WaitForSeconds(Duration);
    }
}
