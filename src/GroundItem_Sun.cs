/*
 * When shown, the sun rises at speed for waitTime seconds. It is collected if the player is within
 * playerGetDistance on x and has the hand-sun skill. It then eases toward one unit above the
 * player, publishes an add-item event and plays its sound. It returns to the pool whether or not
 * it was collected.
 */
using GARMERO.Item;
using UnityEngine;
using Cysharp.Threading.Tasks;
using VContainer;
using MessagePipe;
using GARMERO.GameProgress;

/// <summary>
/// 花朵生成的阳光
/// </summary>
public class GroundItem_Sun : Logic
{
    public float waitTime=3;
    public float speed=1;

    public float playerGetDistance=10;

    public SoundData SunSound;


    [Inject]
    private IPublisher<OnAddItemToEvent> addToPlayerSomeThing;


    protected override void OnShow()
    {
        base.OnShow();
        Wait().Forget();
    }



    private async UniTask Wait()
    {
        float begintime = Time.time;

        while (Time.time-begintime<waitTime)
        {
            transform.position += Vector3.up*Time.deltaTime*speed;
            await  UniTask.Yield(PlayerLoopTiming.Update,GlobalCancel.GetTocken(GlobalCancel.TockenType.Item));
        }
         float normalize = 0;
        Vector3 start=transform.position;
        Vector3 end=LogicSingleton<Logic_Player>.GO.transform.position+Vector3.up;
        if (Mathf.Abs(start.x - end.x) < playerGetDistance && LogicSingleton<Logic_Player>.Instance.IsOpenHandSunSkill())
        {
            while (normalize<1)
            {
                 // End is re-read each frame so the sun follows a moving player.
                 end = LogicSingleton<Logic_Player>.GO.transform.position+Vector3.up;
                transform.position = Vector3.Lerp(start,end,MyTools.Ease.easeInQuart(0,1,normalize));
                // normalize rises by deltaTime alone, so the eased flight takes about one second
                // whatever speed is.
                normalize += Time.deltaTime;
                await UniTask.Yield(PlayerLoopTiming.Update,GlobalCancel.GetTocken(GlobalCancel.TockenType.Item));
                transform.position=end;
                //首先判定有没有开阳光拾取技能，没有就不加分
            }
            addToPlayerSomeThing.Publish(new OnAddItemToEvent(gameObject.GetInterface<IActiveItemData>().ActiveData,LogicSingleton<Logic_Player>.GO));
            SunSound.PlaySound();
        }

        BackToPool();
    }

 
}
