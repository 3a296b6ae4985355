/*
 * Contract for objects that react to a force described by DamageInfo.
 */
namespace GameMain
{
    public interface IGetForceAble
    {
        void GetForce(DamageInfo damageInfo);
    }
}
