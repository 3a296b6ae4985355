/*
 * Manager asset built on ManagerBase with an empty quit hook, creatable from the asset menu.
 */
using Cysharp.Threading.Tasks;
using MessagePipe;
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[CreateAssetMenu(fileName = "ZombieManager", menuName = "GameMain/Manager/ZombieManager", order = 1)]
public class ZombieManager : ManagerBase<ZombieManager>
{

    public override void OnQuitGame()
    {
    }
}
