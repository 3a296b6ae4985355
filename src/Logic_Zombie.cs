/*
 * Shared base for zombies. On show it hooks its own death handler and equips each item listed in
 * ZombieData. On death it turns off every movement component, and on hide it unhooks the death
 * handler. OrderPause and OrderResume expose Pause and Resume to outside callers.
 */
using GARMERO.Item;
using UnityEngine;

public abstract class Logic_Zombie : Logic
{
    public Logic_Zombie_D ZombieData;

    /// <summary>
    /// Public wrappers so other code can pause or resume this zombie through the base Logic
    /// methods.
    /// </summary>
    public void OrderPause()
    {
        Pause();
    }

    public void OrderResume()
    {
        Resume();
    }
    protected override void OnShow()
    {
        // The death hook is added before the equipment check, so it is in place even when
        // ZombieData lists no equipment.
        if (gameObject.TryGetInterface<IDieAble>(out var dieAble))
        {
            dieAble.OnDie += OnDie;
        }

        // A null or empty DefaultEquipMent list means the zombie spawns with nothing equipped.
        if (ZombieData.DefaultEquipMent == null || ZombieData.DefaultEquipMent.Length == 0)
        {
            return;
        }
        foreach (var equipment in ZombieData.DefaultEquipMent)
        {
            // Each item is created at the zombie's position and handed to its IReceive component.
            gameObject.GetInterface<IReceive<ActiveItemData>>().Receive(equipment.CreateActiveItemData(transform.position));
        }
    }
    protected virtual void OnDie(DamageInfo damageInfo)
    {
        // Only movement components found on this object are disabled; with none found, nothing
        // happens.
        if (gameObject.TryGetInterfaces<IMovement>(out var allMovement))
        {
            for (int i = 0; i < allMovement.Length; i++)
            {
                allMovement[i].DisableMovement();
            }
        }
    }

    protected override void OnHide()
    {
        // Removes the handler added in OnShow.
        if (gameObject.TryGetInterface<IDieAble>(out var dieAble))
        {
            dieAble.OnDie -= OnDie;
        }
    }

    protected override void OnPause()
    {
    }

    protected override void OnResume()
    {
    }
 
}
