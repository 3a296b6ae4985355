using System;
using System.Collections.Generic;
using GARMERO.Combat;
using UnityEngine;

namespace GARMERO.GameProgress
{
    /// <summary>
    /// Holds the unit's camp and a list of targets, where the last one set is the current
    /// target.
    /// </summary>
    public class CombatInfo : UnitBase,IHaveTarget,ICampType
    {
        private CampType campType;

        [SerializeField] private CampType defaultCampType; //预设值
        public CampType CampType { 
            get{ return campType;}
            set{ campType=value;} 
        }
        public event Action<GameObject> OnTargetChanged;
        private List<GameObject> Targets;

        public override void Show()
        {
            // Show puts the camp back to the inspector default through the combat tools.
            ToolExtension.ToolCombat(gameObject).SetCampType(defaultCampType);
        }

        public override void Hide()
        {
            Targets.Clear();
        }

        private void Awake()
        {
            Targets=new List<GameObject>();
        }

        public CampType ResetCampType(CampType? campType=null)
        {
            CampType type;
            if (campType == null)
            {
                type = defaultCampType;
            }
            else
            {
                type= campType.Value;
            }
            ManagerBase<CombatManager>.Instance.SetCampType(gameObject, type);
            return type;
        }

        /// <summary>
        /// Returns null when there are no targets.
        /// </summary>
        public GameObject GetTarget()
        {
            if (Targets == null || Targets.Count <= 0)
                return null;

            return Targets[0];
        }

        /// <summary>
        /// The event fires only for a target not already listed; the target is moved first each
        /// time, so it becomes the current one (null drops the target) and is listed once.
        /// </summary>
        public void SetTarget(GameObject target)
        {
            if (!Targets.Contains(target))
            {
                OnTargetChanged?.Invoke(target);
            }
            Targets.Remove(target);
            Targets.Insert(0, target);
        }
    }
}
