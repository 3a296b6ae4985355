/*
 * A limb that passes hits on itself to its zombie and falls off when it dies. Show subscribes
 * GetAttack and Die to the attack and death events on the same object. A death schedules
 * Disconnect 0.1 seconds later. An important limb also kills the zombie first.
 */
using UnityEngine;
public class LimbDropAble_U : LimbBase
{
    [SerializeField]
    bool isImportant;

    /// <summary>
    /// Handle of the pending timed Disconnect, kept so that Hide can cancel it.
    /// </summary>
    int _timeAction;
    public override void Show()
    {
        base.Show();
        gameObject.GetInterface<IDieAble>().OnDie += Die;
        gameObject.GetInterface<IGetAttackAble>().OnGetAttack += GetAttack;
    }

    public void GetAttack(DamageInfo damageInfo)
    {
        Debug_M.Log($"LimbDropAble_U force:{damageInfo.strenth}");
        DamageInfo newDamageInfo = damageInfo;
        // The attack is sent on with the zombie as victim and the damage changed to 0.
        newDamageInfo.ChangeVicitim(Zombie).ChangeDamage(0);
        GameEntry.CombatManager.DoAttack(newDamageInfo);
    }

    public void Die(DamageInfo damageInfo)
    {
        // Both branches schedule the same delayed Disconnect. The only difference is that an
        // important limb also calls Die on the zombie with the same damage.
        if (isImportant)
        {
            Zombie.GetInterface<IDieAble>().Die(damageInfo);
            _timeAction = TimeLineManager.AddTimingAction(0.1f, () => Disconnect(damageInfo));
        }
        else
        {
            _timeAction = TimeLineManager.AddTimingAction(0.1f, () => Disconnect(damageInfo));
        }
    }

    public override void Hide()
    {
        base.Hide();
        // Cancels a Disconnect that is still pending, after base.Hide has already reset the limb.
        TimeLineManager.KillTimingAction(_timeAction);
    }
}
