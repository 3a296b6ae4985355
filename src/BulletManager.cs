/*
 * Routes bullet creation and return through LogicManager's pool. It also hands out the Bullet
 * token in GlobalCancel, which is cancelled on leaving a scene or quitting the game and reset on
 * entering a scene.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

using GARMERO.Utility;
using Random = UnityEngine.Random;
using System.Threading;
using GARMERO.GameProgress;

[CreateAssetMenu(fileName = "BulletManager", menuName = "GARMEROFrame/Manager/BulletManager", order = 1)]
public class BulletManager : ManagerBase<BulletManager>
{
    
    private int bulletIdPools; //对象池里对象的索引值


    /// <summary>
    /// Gives callers the shared Bullet token, the same one that OnQuitScene and OnQuitGame cancel.
    /// </summary>
    public CancellationToken GetTocken()
    {
        return GlobalCancel.GetTocken(GlobalCancel.TockenType.Bullet);
    }

    public override void OnQuitScene()
    {
        base.OnQuitScene();
        GlobalCancel.CancelTocken( GlobalCancel.TockenType.Bullet);
        GlobalCancel.Cancel( GlobalCancel.TockenType.Bullet);
    }

    public override void OnEnterScene()
    {
        base.OnEnterScene();
        GlobalCancel.ResetTocken( GlobalCancel.TockenType.Bullet);
        GlobalCancel.ResetCancle( GlobalCancel.TockenType.Bullet);
        // The id counter restarts at zero for each scene.
        bulletIdPools = 0;
    }

    public void BulletToPool(GameObject bullet)
    {
        LogicManager.Instance.BackToLogicPool(bullet);
    }

    public GameObject CreateBullet(BulletData bulletData, Vector3 position)
    {
        // Spawns the bullet's logic object, with its BulletRender data, at the given position.
        return LogicManager.Instance.ShowLogic(bulletData,bulletData.BulletRender, position);
    }

    public override void Tick()
    {
    }

    public override void OnQuitGame()
    {
        GlobalCancel.CancelTocken( GlobalCancel.TockenType.Bullet);
        GlobalCancel.Cancel( GlobalCancel.TockenType.Bullet);
    }
}
