/*
 * Data asset, created from the Create menu, listing the skin names to put on.
 */
using GARMERO.GameProgress;
using UnityEngine;

namespace Utility
{
    /// <summary>
    /// 需要穿上的皮肤名（Spine 皮肤），由 SpineManager 组合后换上
    /// </summary>
    [CreateAssetMenu(fileName = "WearSkinData", menuName = "GARMEROFrame/Skin/WearSkinData", order = 1)]
    public class WearSkinData : ScriptDataBase
    {
        public string[] NeedSkins;
    }
}
