/*
 * Level asset for a stage that shows its title two seconds after loading and its goal at seven
 * seconds. On entering, it passes its walk-depth range and ground data to the 2.5D ground manager.
 * On a pass it unlocks the next level. On game over it fades the scene to grey, then after three
 * seconds offers a restart-or-menu box.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using GARMERO.GameProgress;
using GARMERO.UI;
using UnityEngine;
using UnityEngine.Rendering.Universal;

[CreateAssetMenu(fileName = "DaveLevel", menuName = "GameMain/LevelData/DaveLevel", order = 1)]
public class DaveLevel : Level
{
    public GroundLayerData GroundLayerData;
    private UIData_MessageBoxUI _messageBoxShowData;
    [SerializeField] private Sprite _brain;
    public Vector2 WalkZRange;
    public Vector3 PlayerSpawnPos;
    /// <summary>
    /// Goal text appended to the prefix in the tip scheduled at seven seconds.
    /// </summary>
    public string Target = "到达终点";
    public override async UniTask TriggerLoadedOrders()
    {
        await base.TriggerLoadedOrders();
        TimeLineManager.AddTimingAction(2, () =>
        {
            MessageBox.ShowTips(new UIActiveData(null, LevelTitle, null, null, new UITimeData(duration: 4, fadeoutTime: 3)));
        });
        TimeLineManager.AddTimingAction(7, () =>
        {
            MessageBox.ShowTips(new UIActiveData(null, "目标:" + Target, null, null, new UITimeData(duration: 4, fadeoutTime: 3)));
        });
    }

    public override UniTask GamePass()
    {
        if (NextLevel != null)
        {
            GameLevelData.Instance.UnlockLevel(NextLevel.LevelName);
        }

        return base.GamePass();
    }

    public override async UniTask GameOver()
    {
        await base.GameOver();

        // Only runs when the global volume profile has a ColorAdjustments override. The tween
        // drives a local value from 0 to -100 over one second and copies it into saturation on
        // each update.
        if (GameEntry.ImportantEntityManager.GlobalVolume.profile.TryGet(out ColorAdjustments colorAdjustments))
        {
            float saturation = 0;
            DOTween.To(() => saturation, value =>
            {
                saturation = value;
            }, -100, 1).OnUpdate(() =>
            {
                colorAdjustments.saturation.value = saturation;
            });
        }

        // The wait is tied to the current-scene token, so leaving the scene cancels it before the
        // message box is built.
        await UniTask.WaitForSeconds(3, cancellationToken: GlobalCancel.GetTocken(GlobalCancel.TockenType.NowScene));

        var list = new List<UIButtonData>();
        list.Add(new UIButtonData("重新开始", callback: () => LevelManager.Instance.Restart()));
        list.Add(new UIButtonData("主菜单", callback: () => LevelManager.Instance.GoToMenu()));

        MessageBox.ShowMessageBox(new UIActiveData(_messageBoxShowData, "你的脑子被吃掉了！", _brain, null, new UITimeData(10000, 0, 0), list));
        Debug_M.Log("SpawnUI DaveLevel");
    }

    public override UniTask TriggerEnterLevelOrders()
    {
        // These are set before the base enter orders run.
        ManagerBase<GroundLayer25DManager>.Instance.WalkZRange = WalkZRange;
        ManagerBase<GroundLayer25DManager>.Instance.GroundLayerData = GroundLayerData;
        return base.TriggerEnterLevelOrders();
    }
}
