/*
 * Menu level data whose enter orders run the base steps, then wait one fixed update before
 * finishing.
 */
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu(fileName = "MenuLevel", menuName = "GameMain/LevelData/MenuLevel", order = 1)]
public class MenuLevel : LevelData
{
    public override async UniTask TriggerEnterLevelOrders()
    {
        await base.TriggerEnterLevelOrders();
        await UniTask.WaitForFixedUpdate();
    }
}
