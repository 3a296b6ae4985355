using System;
using System.Collections.Generic;

namespace GARMERO.GameProgress
{
    /// <summary>
    /// 关卡解锁存档, 经 FileHelper 存到持久化目录; 首次读取时载入, 没有存档时为空
    /// </summary>
    [Serializable]
    public class GameLevelData
    {
        public const string FileName = "GameLevelData";

        private static GameLevelData _instance;

        public static GameLevelData Instance => _instance ??=
            FileHelper.LoadSerializationClass<GameLevelData>(FileHelper.PathType.ApplicationSave, FileName) ?? new GameLevelData();

        public List<string> UnlockedLevels = new();

        /// <summary>
        /// Unlocking an unlocked level does nothing; a new unlock is saved at once.
        /// </summary>
        public void UnlockLevel(string levelName)
        {
            if (UnlockedLevels.Contains(levelName))
            {
                return;
            }

            UnlockedLevels.Add(levelName);
            FileHelper.SaveSerializationClass(FileHelper.PathType.ApplicationSave, FileName, this);
        }
    }
}
