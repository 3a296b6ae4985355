/*
 * AddBase adds the physics and limb components that match SelfLimbType. Both limb types get a
 * kinematic Rigidbody2D, a hinge with an auto-configured anchor, a BoxCollider2D,
 * UnitCollider2DIn3DSpace and UnitCombatFxSound. Dropable also adds LimbDropAble_U and
 * UnitBattleHealth. TrasformDamage adds LimbTsfDamage_U. None adds nothing.
 */
using UnityEngine;
using GARMERO.GameProgress;

public class UnitLimbControl : MonoBehaviour
{
    public enum LimbType
    {
        None,
        Dropable,//掉落
        TrasformDamage//传递damage
    }
    [ID(nameof(UnitLimbControl), typeof(UnitLimbControl))]
    public LimbType     SelfLimbType ;

    public void AddBase()
    {
        if (SelfLimbType == LimbType.None)
        {
            return;
        }
        // These are the same kinematic body and auto-anchor hinge that LimbBase.ResetLimb
        // restores, so the new limb starts in its connected setup.
        gameObject.AddOrGetComponent<Rigidbody2D>().isKinematic   =true;
        gameObject.AddOrGetComponent<HingeJoint2D>().autoConfigureConnectedAnchor =true;
        gameObject.AddOrGetComponent<BoxCollider2D>();
        gameObject.AddOrGetComponent<UnitCollider2DIn3DSpace>();
        gameObject.AddOrGetComponent<UnitCombatFxSound>();
        if (SelfLimbType == LimbType.Dropable)
        {
            gameObject.AddOrGetComponent<LimbDropAble_U>();
            gameObject.AddOrGetComponent<UnitBattleHealth>();
        }
        else if (SelfLimbType == LimbType.TrasformDamage)
        {
            gameObject.AddOrGetComponent<LimbTsfDamage_U>();
        }
    }
}
