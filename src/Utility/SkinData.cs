/*
 * Holds one wearer's skeleton animation and the list of skin names it currently wears, which
 * starts empty.
 */
using System.Collections.Generic;
using Spine.Unity;

namespace Utility
{
    /// <summary>
    /// 一个穿戴者的骨骼动画和它当前穿着的皮肤名, 由 SpineManager 记录
    /// </summary>
    public class SkinData
    {
        public ISkeletonAnimation SkeletonAnimation;
        public List<string> nowSkin = new List<string>();

        public SkinData(ISkeletonAnimation skeletonAnimation)
        {
            SkeletonAnimation = skeletonAnimation;
        }
    }
}
