using System;
using GARMERO.Data;
using UnityEngine;

namespace GARMERO
{
    /// <summary>
    /// 游戏存档: 玩家角色数据，经 FileHelper 存到持久化目录
    /// </summary>
    [Serializable]
    public class DaveGameData
    {
        public const string FileName = "DaveGameData";

        [SerializeField] RoleData playerRoleData = new();

        public DaveGameData()
        {
            RoleData.Player = playerRoleData;
        }

        public RoleData PlayerRoleData => playerRoleData;

        /// <summary>
        /// Reads the save; a missing or unreadable file gives new data. The loaded role becomes
        /// RoleData.Player, its equipped items joined to the same items in the bag.
        /// </summary>
        public static DaveGameData Load()
        {
            var data = FileHelper.LoadSerializationClass<DaveGameData>(FileHelper.PathType.ApplicationSave, FileName) ?? new DaveGameData();
            data.playerRoleData ??= new RoleData();
            data.playerRoleData.JoinEquipToBag();
            RoleData.Player = data.playerRoleData;
            return data;
        }

        public void Save()
        {
            playerRoleData.KeepValues();
            FileHelper.SaveSerializationClass(FileHelper.PathType.ApplicationSave, FileName, this);
        }
    }
}
