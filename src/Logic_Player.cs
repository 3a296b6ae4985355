/*
 * Logic for the player character. On show it enables aiming and subscribes to the pick,
 * weapon-switch and armor-switch inputs and to death. It also opens the sun, coin and health UIs
 * and restores equipment from the saved role data. Each frame, Update turns the sprite toward the
 * mouse side, limited to one turn per TURNCD, or keeps replaying "die" after death. Death stops
 * rushing, walking, aiming and common input, then publishes the game-over event. Helper methods
 * add and remove an in-water buff under a single id and record the sun-hand skill in the player
 * data.
 */
using GARMERO;
using GARMERO.Data;
using GARMERO.GameProgress;
using GARMERO.Item;
using GARMERO.UI;
using UnityEngine;
using VContainer;

public class Logic_Player : LogicSingleton<Logic_Player>
{
    /// <summary>
    /// The buff applied by InWaterBuff while the player is in water.
    /// </summary>
    public BuffData InWaterBuffData;
    [SerializeField] private Logic_Player_D _playerD;
    public GameObject FlowerPotRender;
    [Inject] private readonly InputManager _inputManager;
    [Inject] private readonly LogicManager _logicManager;
    [Inject] private readonly MessagePipe.IPublisher<OnGameOverEvent> _gameOverPublisher;
    [Inject] private readonly IBuffManager _buffManager;
    [Inject] private readonly UIManager _uiManager;
    [Inject] private readonly DaveGameData DaveGameData;
    [Inject]
    private readonly PlayerInputWrapper _playerInputWrapper;
    private IFlipAble _flipAble;
    private IAimAble _aimAble;

    private IPlayAnimation _playAnimation;
    private IEquipAbleSlots _equipAbleSlots;
    public RuntimeAnimatorController noweaponAnimator;
    private bool _isDie = false;
    /// <summary>
    /// 0 means no in-water buff is held; any other value is the id AddBuff returned.
    /// </summary>
    private int buffId = 0;
    /// <summary>
    /// The last side GetFace recorded. It starts at 0, which matches neither 1 nor -1, so the first
    /// call records a side at once.
    /// </summary>
    private int _beforeAimpoint;
    private readonly float TURNCD = 0.1f;
    /// <summary>
    /// The Time.time before which GetFace ignores a change of side.
    /// </summary>
    private float currentTurnCd;

    /// <summary>
    /// Interfaces used by Update, Die and OnShow are cached once. The flower pot stays hidden until
    /// EquipRoleData finds the Flower skill.
    /// </summary>
    protected override void OnInit()
    {
        _flipAble = gameObject.GetInterface<IFlipAble>();
        _aimAble = gameObject.GetInterface<IAimAble>();
        _playAnimation = gameObject.GetInterface<IPlayAnimation>();
        _equipAbleSlots = gameObject.GetInterface<IEquipAbleSlots>();
        FlowerPotRender.SetActive(false);
    }

    protected override void OnShow()
    {
        _aimAble.Enable();
        _isDie = false;
        _playerInputWrapper.onPickStart += PickSomeThing;
        gameObject.GetInterface<IDieAble>().OnDie += Die;
        ManagerBase<UIManager>.Instance.OpenUI("SunData", new UIActiveData(data: DaveGameData.PlayerRoleData.GetSunData()));
        ManagerBase<UIManager>.Instance.OpenUI("CoinData", new UIActiveData(data: DaveGameData.PlayerRoleData.GetCoinData()));
        ManagerBase<UIManager>.Instance.OpenUI("PlayerBloodShow", new UIActiveData(data: gameObject.GetInterface<IHealth>().CurrentHealth));
        
        _playerInputWrapper.onExchangeWeaponStart += SwitchWeapon;
        _playerInputWrapper.onExchangeArmorStart += SwitchArmor;
        // Equipment is restored last, after the inputs, death hook and UIs are set up.
        EquipRoleData();
    }


    protected override void OnHide()
    {
        // Removes the three input handlers added in OnShow and closes the three UIs it opened.
        _playerInputWrapper.onPickStart -= PickSomeThing;
        _playerInputWrapper.onExchangeWeaponStart -= SwitchWeapon;
        _playerInputWrapper.onExchangeArmorStart -= SwitchArmor;
        ManagerBase<UIManager>.Instance.CloseUI("SunData");
        ManagerBase<UIManager>.Instance.CloseUI("CoinData");
        ManagerBase<UIManager>.Instance.CloseUI("PlayerBloodShow");
    }

    private void PickSomeThing()
    {
        _playAnimation.PlayAnimation("pick");
    }

    private void SwitchWeapon(int dir)
    {
        // dir is passed straight through; the armor version makes the same call with ArmorPoint in
        // place of RightWeaponPos.
        gameObject.GetInterface<IWeaponSlots>().ToolEquipmentSlot().SwitchWeapon(BodyPointType.RightWeaponPos, dir);
    }

    private void SwitchArmor(int dir)
    {
        gameObject.GetInterface<IArmorSlots>().ToolEquipmentSlot().SwitchWeapon(BodyPointType.ArmorPoint, dir);
    }

    protected override void OnPause()
    {
    }

    protected override void OnResume()
    {
    }

    private void Update()
    {
        // After death, "die" is requested every frame and facing is no longer updated.
        if (_isDie == true)
        {
            _playAnimation.PlayAnimation("die");
        }
        else
        {
            _flipAble.SetFace(GetFace());
        }

        // Pressing K rebinds the animator to noweaponAnimator, whether or not the player is dead.
        if (Input.GetKeyDown(KeyCode.K))
        {
            _playAnimation.ReBindAnimator(noweaponAnimator);
        }
    }

    private void EquipRoleData()
    {
        // Every equip-slot component is bound to the player's role equipment data, and the bag to
        // the saved bag items.
        foreach (var equipAbleSlots in gameObject.GetInterfaces<IEquipAbleSlots>())
        {
            equipAbleSlots.BindData(RoleData.Player.EquipItems);
        }
        gameObject.GetInterface<IItemBag>().BindData(DaveGameData.PlayerRoleData.BagItems);
        var equipiped = DaveGameData.PlayerRoleData.EquipItems.GetInventory.GetAllItem(null);
        var receive = gameObject.GetInterface<IReceive<ActiveItemData>>();
        foreach (var activeItemData in equipiped)
        {
            var eq = activeItemData as IActiveEquipment;
            // Items that are not IActiveEquipment, or are not marked equipped, are skipped; the
            // rest go back through IReceive.
            if (eq is { IsEquiped: true })
            {
                receive.Receive(activeItemData);
            }
        }
        // Runs after the saved equipment has been received.
        gameObject.ToolRole().EquipAnyWeaponFromBag();
        if (RoleData.Player.ContainSkill(PlayerSkill.Flower))
        {
            FlowerPotRender.SetActive(true);
        }
    }

    private void Die(DamageInfo damageInfo)
    {
        // Rush, walking, aim and common input are stopped before game over is published. _isDie is
        // set last, which switches Update to the die animation.
        gameObject.GetInterface<IRushAble>().RushOver();
        gameObject.GetInterface<IWalkAble>().DisableMovement();
        _aimAble.Disable();
        _inputManager.SetPlayerInputEnable(ControllerState.Close, (int)InputController.Common);
        _gameOverPublisher.Publish(new OnGameOverEvent());
        _isDie = true;
    }

    public void InWaterBuff()
    {
        // Repeat calls while a buff is held add nothing, so entering water twice gives one buff.
        if (buffId == 0)
        {
            buffId = _buffManager.AddBuff(InWaterBuffData, HolderData.Create(gameObject));
        }
    }
    public void OutWaterBuff()
    {
        // Removes only the stored id and resets it to 0, so a later InWaterBuff can add a fresh
        // buff.
        if (buffId != 0)
        {
            _buffManager.RemoveBuffById(buffId);
            buffId = 0;
        }
    }

    /// <summary>
    /// Returns the recorded side (1 right, -1 left), which takes the mouse's side at most once per TURNCD.
    /// </summary>
    private int GetFace()
    {
        // The mouse exactly at the player's x counts as left. For example, with the mouse at x = 5
        // and the player at x = 3, face is 1. If the recorded side was -1 and Time.time is 2.0,
        // past a currentTurnCd of 1.95, the side becomes 1 and the next change is allowed from
        // 2.1.
        int face = _inputManager.GetMouseWorldPos().x - transform.position.x > 0 ? 1 : -1;
        if (_beforeAimpoint != face)
        {
            if (Time.time >= currentTurnCd)
            {
                currentTurnCd = Time.time + TURNCD;
                _beforeAimpoint = face;
                return _beforeAimpoint;
            }
        }

        return _beforeAimpoint;
    }
    
    public override void OnBackToPool()
    {
        base.OnBackToPool();
        Debug_M.Log("Player BackToPoo");
    }

    public void OpenHandSunSkill()
    {
        // The skill is stored in PlayerRoleData, not on this component; IsOpenHandSunSkill reads
        // it from the same place.
        DaveGameData.PlayerRoleData.AddSkill(PlayerSkill.SunHand);
    }

    public bool IsOpenHandSunSkill()
    {
        return DaveGameData.PlayerRoleData.ContainSkill(PlayerSkill.SunHand);
    }
}
