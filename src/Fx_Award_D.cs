/*
 * Award effect that runs after the base effect has started. It writes the item's name, wrapped in
 * swing tags, and the item's sprite into child objects. Each frame it then moves the instance from
 * its start toward a point 3 units past the near clip plane at screen centre, while growing its
 * scale. It stops when Duration passes or the effect token is cancelled, then waits one fixed
 * update.
 */
using System;
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;
using TMPro;

[CreateAssetMenu(fileName = "FX_Award_D", menuName = "GameMain/Fx/FX_Award_D", order = 1)]
public class Fx_Award_D : FxData
{
    public ItemData ItemData;
    public string AwardSpriteTranName = "ItemSprite";

    protected override async UniTask BeginFx(GameObject fxInstance, Vector3 dir, Vector3? pos)
    {
        await base.BeginFx(fxInstance, dir, pos);
        fxInstance.transform.FindDeep("Text").GetComponent<TextMeshPro>().text = "<swing>" + ItemData.ItemName + "</swing>";
        fxInstance.transform.FindDeep(AwardSpriteTranName).GetComponent<SpriteRenderer>().sprite =  ItemData.ItemSprite;
        
        var screenPos = new Vector3(Screen.width/2, Screen.height/2, Camera.main.nearClipPlane + 3);
        var center = Camera.main.ScreenToWorldPoint(screenPos);
        var beginpos = fxInstance.transform.position;
        var beginTime = Time.time;
        var endTime = Duration + beginTime;
        while (Time.time < endTime && GlobalCancel.GetNotCancle(GlobalCancel.TockenType.Fx))
        {
            // t runs from 0 to 1 over Duration; with Duration 2, one second in gives 0.5.
            var t = (Time.time - beginTime) / Duration;
            fxInstance.transform.position = Vector3.Lerp(beginpos, center,t);
            fxInstance.transform.localScale = Vector3.one + Vector3.one * MyTools.Ease.easeOutBack(0,3,t);
            await UniTask.Yield(PlayerLoopTiming.Update, GlobalCancel.GetTocken(GlobalCancel.TockenType.Fx));
        }

        await UniTask.WaitForFixedUpdate();
    }
}
