/*
 * Declares the calls made on an attack while it runs; being an IInterface, an attack can also be
 * passed along as extra data.
 */
namespace GARMERO.GameProgress
{
    /// <summary>
    /// 一种攻击方式：前摇开始、攻击、打断、结束，以及距离和冷却
    /// </summary>
    public interface IAttackAble : IInterface
    {
        void AttackShakeBegin();
        void AttackStart();
        void AttackStop();
        void AttackShakeEnd();
        bool IsAttacking(bool isFull = true);
        bool IsAttackCD();
        float GetAttackBeginDistance();
        float GetAttackDistance();
    }
}
