/*
 * Turns hit, death and target-change events on its own GameObject into the feedback set in a
 * CombatFxSoundData asset: sounds, effects, buffs, an animation, a camera shake and a game lag.
 * Awake stores the add and remove handlers as delegates. Show passes them to
 * TryGetInterfaceRunAction for IHaveTarget, IDieAble and IGetAttackAble, and Hide removes the same
 * handlers. A second Show without a Hide between them adds each handler twice.
 */
using Cysharp.Threading.Tasks;
using GARMERO;
using GARMERO.GameProgress;
using System;
using UnityEngine;

public class UnitCombatFxSound : UnitBase
{
    [SerializeField] CombatFxSoundData combatData;
    Action<IPlayAnimation> onGetAttackAnimation;
    Action<IPlayAnimation> onDieAnimation;
    Action<IHaveTarget> onAddChangeAim;
    Action<IDieAble>onAddDie;
    Action<IGetAttackAble> onAddGetAttack;
    Action<IHaveTarget>onRemoveChangeAim;
    Action<IDieAble> onRemoveDie;
    Action<IGetAttackAble> onRemvoeGetAttack;
    public string Info = "我已了解";
    void OnChangeAim(GameObject target)
    {
        if (target != null)
        {
            if (combatData == null)
            {
                return;
            }    

            // Only a non-null new target plays the change-aim sounds, at the unit's current
            // position, so clearing the target makes no sound.
            combatData.OnChangeAimSound.PlaySounds(gameObject.transform.position);
        }

    }
    private void OnDieFunction(DamageInfo damageInfo)
    {
        // The die sound plays only when the array has entries, and this object is passed as the
        // parent argument.
        if (combatData.OnDieSound != null && combatData.OnDieSound.Length != 0)
        {
            combatData.OnDieSound.PlaySounds(transform.position,parent:gameObject);
        }
        combatData.OnDieFx?.PlayFxes(damageInfo.hitpoint, damageInfo.direction, transform);
        if (combatData.OnDieBuff != null)
        {
            for (int i = 0; i < combatData.OnDieBuff.Length; i++)
            {
                gameObject.AddBuff(combatData.OnDieBuff[i]);
            }
        }
        // The die animation goes through the cached onDieAnimation delegate, handed to
        // TryGetInterfaceRunAction.
        gameObject.TryGetInterfaceRunAction(onDieAnimation);
        if (combatData.IsCombo)
        {
            // Setting IsCombo to false stops this asset's deaths from counting toward the combo.
            GameEntry.ComboManager.AddCombo();
        }
        LogicSingleton<Logic_Camera>.Instance.ShakeCamera(combatData.OnDieShakeData);
        // LagGame returns a UniTask, and Forget starts it without awaiting, so this handler
        // doesn't wait for the lag.
        ManagerBase<ComboManager>.Instance.LagGame(combatData.OnDieLagType, combatData.DieLagPermission).Forget();
    }
  
    private void OnGetAttackFunction(DamageInfo damageInfo)
    {
        
        try
        {
            // The hit sounds and effects only guard against null arrays, and the hit path never
            // adds a combo.
            combatData.OnGetAttackSound?.PlaySounds(transform.position);
            combatData.OnGettAttackFx?.PlayFxes(damageInfo.hitpoint, damageInfo.direction, transform);
            if (combatData.OnGetAttackBuff != null)
            {
                for (int i = 0; i < combatData.OnGetAttackBuff.Length; i++)
                {
                    gameObject.AddBuff(combatData.OnGetAttackBuff[i]);
                }
            }
            gameObject.TryGetInterfaceRunAction(onGetAttackAnimation);
            LogicSingleton<Logic_Camera>.Instance.ShakeCamera(combatData.OnGetAttackShakeData);
            ManagerBase<ComboManager>.Instance.LagGame(combatData.OnGetAttackLagType, combatData.GetAttackLagPermission).Forget();
        }
        catch (Exception)
        {
            // The object's name is logged only in debug mode, and the bare throw passes the
            // original exception on with its stack trace intact.
            Debug_M.Log(this.gameObject.name+",报错");
            throw;
        }
       

    }

    void OnGetAttackAnimation(IPlayAnimation animation)
    {
        // A null or empty animation name skips playback, so an asset can leave the field blank.
        if (combatData.OnGetAttackAnimation != null && combatData.OnGetAttackAnimation.Length>0)
        {
            animation.PlayAnimation(combatData.OnGetAttackAnimation);
        }
    }
    void OnDieAnimation(IPlayAnimation animation)
    {
        if (combatData.OnDieAnimation != null && combatData.OnDieAnimation.Length > 0)
        {
            animation.PlayAnimation(combatData.OnDieAnimation);
        }
    }

    private void Awake()
    {
        // Show and Hide read these fields, which stay null until Awake runs.
        onGetAttackAnimation = OnGetAttackAnimation;
        onDieAnimation = OnDieAnimation;
        onAddChangeAim = AddChangeAim;
        onAddDie = AddDie;
        onAddGetAttack = AddAttack;
        onRemoveChangeAim=RemoveChangeAim;
        onRemoveDie=RemoveDie;
        onRemvoeGetAttack=RemoveAttack;


        
    }

    private void RemoveChangeAim(IHaveTarget iHaveTarget)
    {
        iHaveTarget.OnTargetChanged -= OnChangeAim;
    }

    private void AddChangeAim(IHaveTarget iHaveTarget)
    {
        iHaveTarget.OnTargetChanged += OnChangeAim;
    }

    private void AddAttack(IGetAttackAble igetattack)
    {
        igetattack.OnGetAttack += OnGetAttackFunction;
    }

    private void AddDie(IDieAble dieAble)
    {
        dieAble.OnDie += OnDieFunction;
    }

    private void RemoveAttack(IGetAttackAble igetattack)
    {
        igetattack.OnGetAttack -= OnGetAttackFunction;
    }

    private void RemoveDie(IDieAble dieAble)
    {
        dieAble.OnDie -= OnDieFunction;
    }

    public override void Show()
    {
        gameObject.TryGetInterfaceRunAction(onAddChangeAim);
        gameObject.TryGetInterfaceRunAction(onAddDie);
        gameObject.TryGetInterfaceRunAction(onAddGetAttack);

    }
    public override void Hide()
    {
        // Removal uses the same method handlers that Show added, so each subscription is dropped.
        gameObject.TryGetInterfaceRunAction(onRemoveChangeAim);
        gameObject.TryGetInterfaceRunAction(onRemoveDie);
        gameObject.TryGetInterfaceRunAction(onRemvoeGetAttack);
    }
}
