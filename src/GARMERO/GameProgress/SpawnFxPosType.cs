/*
 * ShootPoint, being zero, is the value an unset field of this type holds.
 */
namespace GARMERO.GameProgress
{
    /// <summary>
    /// 攻击特效生成的位置：射击点或目标处
    /// </summary>
    public enum SpawnFxPosType
    {
        ShootPoint,
        Target,
    }
}
