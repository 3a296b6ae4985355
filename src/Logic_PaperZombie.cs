/*
 * A zombie that walks calmly until its armor is taken off, then turns angry. On show it resets to
 * the "noangry" animation and hooks Angry to the armor slots' unequip order. Angry stops it for
 * 1.3 seconds and then lets it walk again, showing EyeLine and playing AngrySound. It also swaps
 * its move data to ChangeMoveData and unhooks itself, so only the first unequip triggers it.
 * EquipJumpMouth needs OnShow to have run first, because that is where the weapon slots are looked
 * up.
 */
using GARMERO;
using GARMERO.GameProgress;
using UnityEngine;
using VContainer;

public class Logic_PaperZombie : Logic_Zombie
{
    public UnitMoveData ChangeMoveData;
    public GameObject EyeLine;
    public ItemWeapon JumpEatWeapon;
    public SoundData AngrySound;
    private IWalkAble _walkAble;
    private IPlayAnimation _playAnimation;
    [Inject]
    private LogicManager _logicManager;
    private IWeaponSlots _weaponslots;
    private IArmorSlots _armorSlots;
    /// <summary>
    /// Walking and animation are looked up once here, because OnShow and Angry both use them on
    /// every show.
    /// </summary>
    private void Awake()
    {
        _walkAble = gameObject.GetInterface<IWalkAble>();
        _playAnimation = gameObject.GetInterface<IPlayAnimation>();
    }

    protected override void OnShow()
    {
        base.OnShow();
        _walkAble.EnableMovement();
        _playAnimation.PlayAnimation("noangry");
        _weaponslots = gameObject.GetInterface<IWeaponSlots>();
        _armorSlots = gameObject.GetInterface<IArmorSlots>();
        // The handler is added on each show and removed only by Angry itself.
        _armorSlots.OnOrderUnEquip += Angry;
    }

    private void Angry(GameObject equipment)
    {
        _playAnimation.PlayAnimation("angry");
        _walkAble.DisableMovement();
        // Walking resumes after the 1.3 s delay. The eye line and sound come with it, not at the
        // start of the angry animation.
        TimeLineManager.AddTimingAction(1.3f,()=>
        {
            _walkAble.EnableMovement();
            EyeLine.SetActive(true);
            AngrySound?.PlaySound();
        });
        // The move-data swap happens at once, before the delayed walk resumes, so walking restarts
        // with the angry movement settings.
        GetComponent<UnitWalkEnemy>().unitMoveData = ChangeMoveData;
        _armorSlots.OnOrderUnEquip -= Angry;
    }
    public void EquipJumpMouth()
    {
        Debug_M.Log($"_weaponslots:{_weaponslots == null}");
        // A fresh JumpEatWeapon object is exchanged into the tool equipment slot. Whatever the
        // slot hands back through out is discarded.
        _weaponslots.ToolEquipmentSlot().Exchange(JumpEatWeapon.CreateLogicGo(), out _);
    }
    protected override void OnHide()
    {
        EyeLine.SetActive(false);
    }
}
