/*
 * Counts hits into combos and slows game time for short hit-stop effects. AddCombo raises the
 * count and shakes the camera. When the count reaches the current threshold, the threshold grows
 * by one, the count resets and a MaxComb lag runs. FixedTick resets the count once resetComboTime
 * passes without a hit. LagGame admits a request through a level-based controller and waits for
 * any running lag to give way; Moderate then holds a lowered time scale and eases it back to 1.
 */
using System;
using Cysharp.Threading.Tasks;
using GARMERO;
using GARMERO.GameProgress;
using GARMERO.Utility;
using UnityEngine;


[CreateAssetMenuAttribute(fileName = "ComboManager", menuName = "GARMEROFrame/Manager/ComboManager", order = 1)]
public class ComboManager : ManagerBase<ComboManager>
{
    public enum LagType
    {
        None,
        MaxComb,
        GetAttackPause,
        ZombieDie,
        PlayerDie,
        PlayerGetAttack,
    }

    /// <summary>
    /// Starting threshold; Initialize and OnQuitGame copy it into currentMaxCombcount.
    /// </summary>
    public int MaxComboCount = 5; //连击数5次后重置
    public float resetComboTime = 1; //在x秒后重置连击

    private int currentMaxCombcount; //Combo下的maxComboCount
    public int currentComboCount; //当前连击数

    public float currentComboTime; //当前连击时间

    Controller<ControllerState> _timeScaleController;
    System.Threading.CancellationTokenSource nowTokenSource;

    public CameraShakeData normalHitShake; //普通击打
    public CameraShakeData ComboHitShake; //连击情况下的击打
    private GameEntryBase gameEntry;

    private bool isCancelLag;


    public override void Initialize()
    {
        base.Initialize();
        gameEntry = GameEntryBase.Instance;
        _timeScaleController = new Controller<ControllerState>(
            ControllerState.Free,
            ControllerStatePolicy<ControllerState>.HighestLevelState,
            ControllerLevelPolicy<ControllerState>.HighestLevel);
        nowTokenSource = new System.Threading.CancellationTokenSource();
        currentMaxCombcount = MaxComboCount;
    }


    //卡顿场景
    public async UniTask LagGame(LagType lagType, int permission = 1)
    {
        var level = _timeScaleController.GetLevel();
        // Goes on only when permission is at least the controller's level and the controller is
        // not already Open at exactly that level. Example: with a level-2 lag Open, a level-1 or
        // another level-2 request returns at once, but a level-3 request goes on.
        if (!((level != permission ||
             _timeScaleController.GetState() != ControllerState.Open) && permission >=
            level)) // 如果其他的卡顿有这个等级那么将会被阻碍,但如果只有同等级下并且卡顿状态已经打开,将会卡顿世纪 //简单来说只是有卡顿允许卡顿持续生效
        {
            return;
        }

        // While another lag holds the controller, isCancelLag tells Moderate to cut its hold
        // short. Moderate clears the flag after freeing the controller, which ends this wait.
        while (_timeScaleController.GetState() != ControllerState.Free)
        {
            isCancelLag = true;

            while (isCancelLag) //必须等待上一个取消
            {
                await UniTask.WaitForFixedUpdate();
            }
        }

        // Claims the controller at this request's level before any await, so later requests see it
        // as Open.
        _timeScaleController.SetState(ControllerState.Open, permission);

        switch (lagType)
        {
            // None opens and frees the controller at once and leaves the time scale alone.
            case LagType.None:
                _timeScaleController.SetState(ControllerState.Free, permission);
                break;
            case LagType.MaxComb:
                // Durations and restore times are in milliseconds. MaxComb holds a scale of 0.3
                // for 0.6 s and then jumps back to 1; PlayerDie holds 0.4 for 2 s and eases back
                // over 0.3 s.
                await BeginModerate(600, 0, 0.3f, nowTokenSource, permission, MyTools.Ease.linear);
                break;
            case LagType.ZombieDie:
                await BeginModerate(100, 0, 0.0f, nowTokenSource, permission, MyTools.Ease.linear);
                break;
            case LagType.PlayerDie:
                await BeginModerate(2000, 300, 0.4f, nowTokenSource, permission, MyTools.Ease.linear);
                break;
            case LagType.PlayerGetAttack:
                await BeginModerate(1000, 300, 0.4f, nowTokenSource, permission, MyTools.Ease.linear);
                break;
            default:
                break;
        }
    }


    public override void FixedTick()
    {
        base.FixedTick();
        // Inside a fixed step, Time.deltaTime gives the fixed step length. With resetComboTime 1
        // and a 0.02 s step, the combo drops after about 50 steps without a hit.
        if (currentComboTime >= resetComboTime)
        {
            currentComboTime = 0;
            currentComboCount = 0;
            return;
        }
        currentComboTime += Time.deltaTime;
    }


    public void AddCombo()
    {
        currentComboCount++;
        currentComboTime = 0;
        // With MaxComboCount 5, the fifth hit triggers the MaxComb lag and raises the threshold to
        // 6, so the next combo lag needs six hits.
        if (currentComboCount >= currentMaxCombcount)
        {
            currentMaxCombcount++;
            currentComboCount = 0;
            // Level 2 lets this lag outrank level-1 requests. Forget lets the hit go on without
            // waiting for the lag.
            LagGame(LagType.MaxComb, 2).Forget();
            LogicSingleton<Logic_Camera>.Instance.ShakeCamera(ComboHitShake);
        }

        // The normal shake runs on every hit, including a hit that also triggered the combo shake.
        LogicSingleton<Logic_Camera>.Instance.ShakeCamera_ChangeValue(normalHitShake);
    }

    async UniTask BeginModerate(int duration, int restoreTime, float aimTimeScale, System.Threading.CancellationTokenSource cancellationsource, int switchPermission,
        Func<float, float, float, float> Ease)
            => await Moderate(cancellationsource, duration, restoreTime, aimTimeScale, switchPermission, Ease);

    async UniTask Moderate(System.Threading.CancellationTokenSource cancellationsource, int duration, int restoreTime, float aimTimeScale, int switchPermission,
        Func<float, float, float, float> Ease)
    {
        // Timing uses unscaled time, so the hold lasts in real seconds while the time scale is
        // lowered.
        float lagbeginTime = Time.unscaledTime;

        var duretionSecond = duration / 1000f;
        var restoreTimeSecond = restoreTime / 1000f;
        gameEntry.SetTimeScale(aimTimeScale);
        while (!isCancelLag && Time.unscaledTime - lagbeginTime < duretionSecond)
        {
            // The second argument ignores the time scale, so the loop re-checks roughly once per
            // Update whatever the scale is.
            await UniTask.Delay(1, true, PlayerLoopTiming.Update, cancellationsource.Token);
        }

        var beginRestoreTime = Time.unscaledTime;
        // With restoreTime 0 this loop is skipped and the scale goes straight to 1. For
        // PlayerGetAttack, 0.15 s into the 0.3 s restore, t is 0.5, so Ease gets (0.4, 1, 0.5).
        while (!cancellationsource.IsCancellationRequested && Time.unscaledTime - beginRestoreTime < restoreTimeSecond)
        {
            var t = (Time.unscaledTime - beginRestoreTime) / restoreTimeSecond;
            gameEntry.SetTimeScale(Ease(aimTimeScale, 1, t));
            await UniTask.Yield(PlayerLoopTiming.Update, cancellationsource.Token);
        }

        gameEntry.SetTimeScale(1);
        // Frees the controller at the caller's level, then clears isCancelLag, which releases any
        // LagGame waiting on that flag.
        _timeScaleController.SetState(ControllerState.Free, switchPermission);
        isCancelLag = false;
    }

    public override void Tick()
    {
    }

    public override void OnQuitGame()
    {
        currentMaxCombcount = MaxComboCount;
    }
}
