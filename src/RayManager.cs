using System.Collections.Generic;
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu(fileName = "RayManager", menuName = "GARMEROFrame/Manager/RayManager", order = 1)]
public class RayManager : ManagerBase<RayManager>
{
    [SerializeField]
    private Dictionary<string, RayData> allRayDatas = null;

    public RayData GetRay(string rayName)
    {
        // Unknown ray names give null instead of throwing.
        if (allRayDatas.ContainsKey(rayName))
        {
            return allRayDatas[rayName];
        }
        return null;
    }

    public RayData GetRayByAssetId(int id)
    {
        return null;
    }

    public override void Tick()
    {
    }

    public override void OnQuitGame()
    {
    }
}
