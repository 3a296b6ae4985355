/*
 * Stores animation entries in a dictionary keyed by command name and hands out copies of them,
 * giving an entry a default start time when it has none. NeedAdd is staged first and then written
 * in by AddToAnimationData, replacing any entry with the same name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GARMERO.GameProgress
{
    [CreateAssetMenu(fileName = "AnimationData", menuName = "GARMEROFrame/EntityData/Animation/AnimationData", order = 1)]
    public class AnimationData : ScriptDataBase
    {
        [SerializeField] private readonly Dictionary<string, SavedAnimation> animationData = new();

        public RuntimeAnimatorController DefaultRuntimeAnimatorController;

        public string IdleAnimiation = "idle";

        /// <summary>
        /// 存储需要添加动画的数据
        /// </summary>
        public SavedAnimation NeedAdd = new();


        public SavedAnimation GetAnimation(string commondName)
        {
            if (animationData.TryGetValue(commondName, out var value))
            {
                if (!value.normalized.HasValue)
                {
                    value.normalized = Single.NegativeInfinity;
                    // SavedAnimation is a struct, so value is a copy; writing it back keeps the
                    // patched start time for later lookups.
                    animationData[commondName] = value;
                }

                return value;
            }
            else
            {
                return SavedAnimation.Empty();
            }
        }

        public void AddToAnimationData()
        {
            animationData[NeedAdd.AnimationName] = NeedAdd;
        }
    }
}
