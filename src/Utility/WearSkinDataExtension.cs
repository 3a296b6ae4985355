/*
 * Extension shortcuts that pass a wearer and a WearSkinData to the SpineManager singleton to put
 * on or take off the listed skins, adding no logic of their own.
 */
using UnityEngine;

namespace Utility
{
    public static class WearSkinDataExtension
    {
        /// <summary>
        /// 穿上皮肤，返回是否全部找到
        /// </summary>
        public static bool WearClothes(this GameObject wearer, WearSkinData wearSkinData) =>
            SpineManager.Instance.WearClothes(wearer, wearSkinData);

        /// <summary>
        /// 从穿戴者身上摘掉这些皮肤
        /// </summary>
        public static void RemoveClothes(this WearSkinData wearSkinData, GameObject wearer) =>
            SpineManager.Instance.RemoveClothes(wearer, wearSkinData);
    }
}
