/*
 * Handles the Fx entry in GlobalCancel for scenes. Entering a scene resets its cancel state, and
 * leaving a scene cancels it.
 */
using GARMERO.GameProgress;
using GARMERO.Utility;
using Cysharp.Threading.Tasks;
using UnityEngine;
using Random = UnityEngine.Random;
using GARMERO.Pool;
using Object = UnityEngine.Object;

[CreateAssetMenuAttribute(fileName = "FxManager", menuName = "GARMEROFrame/Manager/FxManager", order = 1)]
public class FxManager : ManagerBase<FxManager>
{
   

    public override void OnEnterScene()
    {
        base.OnEnterScene();
        GlobalCancel.ResetCancle(GlobalCancel.TockenType.Fx);
    }

    public override void OnQuitScene()
    {
        base.OnQuitScene();
        
        GlobalCancel.Cancel(GlobalCancel.TockenType.Fx);
    }
}
