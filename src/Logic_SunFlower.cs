/*
 * Flower that periodically spawns a sun item. OnShow registers a repeating timing action with a
 * random interval inside SpawnIntervel, and OnHide kills it by its saved ID. Each tick plays the
 * spawn animation and creates the ground item at SpawnPos. It then refreshes the item's sorting
 * layer, schedules the idle animation 0.4 seconds later and re-rolls the interval.
 */
using UnityEngine;
using Spine.Unity;
using GARMERO.Item;

public class Logic_SunFlower : Logic_Flower
{
    /// <summary>
    /// 阳光物品
    /// </summary>
    public ItemData SpawnedItem;

    /// <summary>
    /// 生成位置
    /// </summary>
    public Transform SpawnPos;

    /// <summary>
    /// 尝试生成阳光的时间间隔范围
    /// </summary>
    public Vector2 SpawnIntervel;

    private SkeletonAnimation _skeletonAnimation;

    /// <summary>
    /// idle
    /// </summary>
    public string idleAnim;

    /// <summary>
    /// 生成阳光的动画
    /// </summary>
    public string spawnSunAnim;

    private int _timeActionID;


    private bool isEnter = false;

    private void Awake()
    {
        _skeletonAnimation = transform.GetComponentInChildren<SkeletonAnimation>();
    }

    protected override void OnShow()
    {
        base.OnShow();
        isEnter = false;

        _timeActionID=TimeLineManager.AddTimingAction(100000, updateAction: BeginSpawn, interval: Random.Range(SpawnIntervel.x, SpawnIntervel.y));
    }

    protected override void OnHide()
    {
        base.OnHide();
        TimeLineManager.KillTimingAction(_timeActionID);
    }

    private void BeginSpawn(TimeAction timeAction)
    {
        // The first callback after each show only sets isEnter, so no sun spawns on it.
        if (isEnter)
        {
        _skeletonAnimation.AnimationName = spawnSunAnim;
            SpawnedItem.CreateGroundItem(SpawnPos.position).GetInterface<ISortingOrder>().FreshLayer();

            TimeLineManager.AddTimingAction(0.4f, PlayIdleAnimation);

            timeAction.Interval = Random.Range(SpawnIntervel.x, SpawnIntervel.y);
        }
        isEnter = true;
    }

    private void PlayIdleAnimation()
    {
        _skeletonAnimation.AnimationName = idleAnim;
    }
}
