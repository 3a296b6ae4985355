using UnityEngine;
using GARMERO.GameProgress;

namespace GARMERO.Combat
{
    /// <summary>
    /// 僵尸身体数据资产；它没有字段
    /// </summary>
    [CreateAssetMenu(fileName = "ZombieBodyData", menuName = "GameMain/Zombie/ZombieBodyData", order = 1)]
    public class ZombieBodyData : ScriptDataBase
    {
    }
}
