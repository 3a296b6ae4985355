using UnityEngine;

namespace GARMERO.GameProgress
{
    /// <summary>
    /// Common base for attacks so a weapon can hold several kinds in one array.
    /// </summary>
    public abstract class  AttackData : ScriptDataBase, IAttackAble
    {
        public abstract AttackData InitAttack(GameObject weapon, GameObject holder);


        public abstract void AttackShakeBegin();

        /// <summary>
        /// 开启攻击
        /// </summary>
        public abstract void AttackStart();

        /// <summary>
        /// 攻击被打断
        /// </summary>
        public abstract void AttackStop();
        
        public abstract void AttackShakeEnd();
        
        public abstract bool IsAttacking(bool isFull = true);
   
        /// <summary>
        /// 用来在短时间内控制攻击的时间
        /// </summary>
        /// <returns></returns>
        public abstract bool IsAttackCD();

        public abstract float GetAttackBeginDistance();
        public abstract float GetAttackDistance();
        public virtual AttackData CloneAttackData(AttackData self)
        {
            return GameEntry.ScriptableObjectManager.Spawn<AttackData>(self);
        }
        
        /// <summary>
        /// Hands this instance back to the ScriptableObject manager; it should not be used after
        /// this.
        /// </summary>
        public void Clear()
        {
            GameEntry.ScriptableObjectManager.Release<AttackData>(this);
        }
    }
}
