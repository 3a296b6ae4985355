/*
 * Once shown, launches an async flight for this pooled sun. It needs the player within
 * playerGetDistance along x and IsOpenHandSunSkill true. Then it travels on the
 * GetBezierPoint_MidHight curve through a random midpoint 1 to 3 units above the start, publishes
 * an add-item event and plays SunSound. If not, it floats upward at one unit per second for 7
 * seconds. It returns to the pool after either branch.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using VContainer;
using GARMERO.Item;
using MessagePipe;
using GARMERO.GameProgress;

public class GroundItem_Sun_Boom : Logic
{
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

        float normalize = 0;
        Vector3 start=transform.position;
        Vector3 end=LogicSingleton<Logic_Player>.GO.transform.position+Vector3.up;
        Vector3 mid = start + new Vector3(Random.Range(-1f,1f), Random.Range(1f,3f), 0);
        // A random 0.7 to 1.3 multiplier varies the flight time. For example, speed 2 with
        // multiplier 1 finishes in 0.5 seconds.
        float end_speed=speed*Random.Range(0.7f,1.3f);
        if (Mathf.Abs(start.x - end.x) < playerGetDistance && LogicSingleton<Logic_Player>.Instance.IsOpenHandSunSkill())
        {
            while (normalize<1)
            {
                 // End is re-aimed at one unit above the player every frame.
                 end = LogicSingleton<Logic_Player>.GO.transform.position+Vector3.up;
                transform.position = MyTools.MyMath.GetBezierPoint_MidHight(normalize,start,mid,end);
                normalize += Time.deltaTime*end_speed;
                await UniTask.Yield(PlayerLoopTiming.Update,GlobalCancel.GetTocken(GlobalCancel.TockenType.Item));
                transform.position=end;

                //首先判定有没有开阳光拾取技能，没有就不加分
            }
            addToPlayerSomeThing.Publish(new OnAddItemToEvent(gameObject.GetInterface<IActiveItemData>().ActiveData,LogicSingleton<Logic_Player>.GO));

            SunSound.PlaySound();
        }
        else
        {
            float endTime = Time.time + 7;
            while (Time.time < endTime)
            {
                transform.position += Vector3.up*Time.deltaTime;
                await UniTask.Yield(PlayerLoopTiming.Update, GlobalCancel.GetTocken(GlobalCancel.TockenType.Item));
            }
        }

        BackToPool();
    }
}
