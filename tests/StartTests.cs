/*
 * Drives a freshly built scene through simulated time to check the level start, player spawn with
 * input gating, death and the game-over message box, and the pass wall that unlocks and saves the
 * next level. Each test calls DaveScene.Build and then advances the clock in steps with
 * DaveScene.Run, so every assertion depends on the total time elapsed before it. The static
 * helpers Text, Prefab, GiveMessageBoxButtons and Buttons are imported by the other test classes
 * through using static. Vector3Near lets Assert.Equal accept positions within a given distance.
 */
using System;
using GARMERO;
using GARMERO.Data;
using GARMERO.GameProgress;
using GARMERO.UI;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class StartTests
{
    /// <summary>
    /// Yields null when the panel is not open, because GetUI's result is null-propagated; otherwise
    /// it reads the first TMP_Text found under the panel.
    /// </summary>
    internal static string Text(string panel) => UIManager.GetUI(panel)?.GetComponentInChildren<TMP_Text>().text;

    // An inactive copy source, like DaveScene's prefabs.
    internal static GameObject Prefab(string name, params Type[] components)
    {
        var holder = new GameObject("TestPrefabs");
        // The holder is deactivated before the child is created, so the returned object is
        // inactive in the hierarchy, while its own activeSelf stays true for the copies made from
        // it.
        holder.SetActive(false);
        var go = new GameObject(name, components);
        // Passing false keeps the new object's local transform as created instead of preserving
        // its world position.
        go.transform.SetParent(holder.transform, false);
        return go;
    }

    /// <summary>
    /// Message box buttons are built from the box's ButtonPrefab field, so this must run before any
    /// Buttons call on the message box. The child Text gives each copied button a TMP_Text for its
    /// label.
    /// </summary>
    internal static void GiveMessageBoxButtons()
    {
        var button = Prefab("Button", typeof(Button));
        new GameObject("Text", typeof(TextMeshProUGUI)).transform.SetParent(button.transform, false);
        DaveScene.Set(UIManager.Instance.DefaultMessageBox, "ButtonPrefab", button);
    }

    /// <summary>
    /// Unlike Text, there is no null check here: if the panel is closed or has no child named
    /// Buttons, this throws a NullReferenceException.
    /// </summary>
    internal static Button[] Buttons(string panel) => UIManager.GetUI(panel).transform.Find("Buttons").GetComponentsInChildren<Button>();

    [Fact]
    public void EnteringTheLevelSetsWalkRangeAndShowsTitleThenGoalTips()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(0.1f);
        Assert.Equal(DaveScene.Level, LevelManager.Instance.NowLevel);
        Assert.Equal(GameState.Running, GameEntryBase.Instance.NowState);
        Assert.Equal(new Vector2(-2, 2), ManagerBase<GroundLayer25DManager>.Instance.WalkZRange);
        // Timeline from the start of the scene: 0.1 + 1.8 = 1.9 s with no tip, 2.1 s with the
        // level title, 6.6 s with the tip gone, and 7.1 s with the goal tip.
        DaveScene.Run(1.8f);
        Assert.Null(Text(UIType.Tips));
        DaveScene.Run(0.2f);
        Assert.Equal("第一关", Text(UIType.Tips));
        DaveScene.Run(4.5f);
        Assert.Null(Text(UIType.Tips));
        DaveScene.Run(0.5f);
        Assert.Equal("目标:到达终点", Text(UIType.Tips));
    }

    [Fact]
    public void PlayerSpawnsWalksRightWithInputClosedThenOpensWithPanelsAndGear()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(0.05f);
        var player = DaveScene.Player;
        // Vector3Near(0.05f) allows the spawn position to be off by up to 0.05 units at 0.05 s.
        Assert.Equal(new Vector3(-2, 0, 0.5f), player.transform.position, new Vector3Near(0.05f));
        var input = GameEntry.InputManager.PlayerInput;
        // At 1.55 s input is still closed, yet the player has already moved past x = -1.9, so the
        // entry walk is not driven by input.
        DaveScene.Run(1.5f);
        Assert.False(input.PlayerEnabled);
        Assert.True(player.transform.position.x > -1.9f);
        DaveScene.Run(0.6f);
        Assert.True(input.PlayerEnabled);
        var x = player.transform.position.x;
        DaveScene.Run(0.5f);
        // By 2.15 s input is open; with no key held, x must stay the same to 3 decimals over the
        // next 0.5 s, showing that the entry walk has stopped.
        Assert.Equal(x, player.transform.position.x, 3);
        foreach (var panel in new[] { UIType.SunData, UIType.CoinData, UIType.PlayerBloodShow })
        {
            Assert.NotNull(UIManager.GetUI(panel));
        }

        // The equipped shotgun is kept in the role's equipment: a new show re-equips it with the bag empty.
        Assert.NotNull(player.GetInterface<IWeaponSlots>().GetFirstEquipment());
        RoleData.Player.BagItems.GetInventory.Clear();
        LevelManager.Instance.Restart();
        DaveScene.Run(0.1f);
        // The name ends in (Clone), as Unity's Instantiate names copies, so the restarted player
        // holds a new instance of the shotgun.
        Assert.Equal("ShotGun(Clone)", DaveScene.Player.GetInterface<IWeaponSlots>().GetFirstEquipment()?.name);
    }

    [Fact]
    public void DeathClosesInputGreysOutThenBoxButtonsRestartOrGoToMenu()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(2.5f);
        GiveMessageBoxButtons();
        // A ColorAdjustments override is added to the global volume's profile so its saturation
        // can be read: -100 after death, and 0 again after a restart in the later test.
        var grey = GameEntry.ImportantEntityManager.GlobalVolume.profile.Add<ColorAdjustments>();
        void Die()
        {
            var player = DaveScene.Player;
            // 1000 damage is far beyond the 100 health the player has after a restart, so a single
            // call kills.
            player.GetInterface<IHealth>().DoDelta(DamageInfo.Create(DaveScene.Zombie, player, 1000, default, default, 0));
        }

        Die();
        // Within 1.1 s of death, the state, input and grey-out have all changed, but the message
        // box only appears by 3.1 s.
        DaveScene.Run(1.1f);
        Assert.Equal(GameState.GameOver, GameEntryBase.Instance.NowState);
        Assert.False(GameEntry.InputManager.PlayerInput.PlayerEnabled);
        Assert.Equal(-100, grey.saturation.value);
        Assert.Null(UIManager.GetUI(UIType.MessageBox));
        DaveScene.Run(2f);
        Assert.Equal("你的脑子被吃掉了！", Text(UIType.MessageBox));
        var buttons = Buttons(UIType.MessageBox);
        Assert.Equal(new[] { "重新开始", "主菜单" }, Array.ConvertAll(buttons, b => b.GetComponentInChildren<TMP_Text>().text));

        // The first button restarts the same level with full health and the panels shown again;
        // the second, pressed at 121, loads the Menu level.
        buttons[0].onClick.Invoke();
        DaveScene.Run(0.1f);
        Assert.Null(UIManager.GetUI(UIType.MessageBox));
        Assert.True(UIManager.GetUI(UIType.SunData).activeSelf);
        Assert.Equal(DaveScene.Level, LevelManager.Instance.NowLevel);
        Assert.Equal(100, DaveScene.Player.GetInterface<IHealth>().CurrentHealth.Value);

        DaveScene.Run(2.5f);
        Die();
        // 3.2 s covers both the 1.1 s grey-out and the delay before the box opens, as in the first
        // death.
        DaveScene.Run(3.2f);
        Assert.Equal(GameState.GameOver, GameEntryBase.Instance.NowState);
        Assert.Equal(0, DaveScene.Player.GetInterface<IHealth>().CurrentHealth.Value);
        Assert.Equal("你的脑子被吃掉了！", Text(UIType.MessageBox));
        Buttons(UIType.MessageBox)[1].onClick.Invoke();
        DaveScene.Run(0.1f);
        Assert.Equal("Menu", LevelManager.Instance.NowLevel.LevelName);
    }

    [Fact]
    public void PassWallUnlocksTheNextLevelOnceAndKeepsIt()
    {
        DaveScene.Build(debug: false);
        // A fresh name on each run means no save left from an earlier run can already contain it.
        // Assert.Single then proves the pass wrote this level exactly once.
        var next = "Level2-" + Guid.NewGuid();
        DaveScene.Set(DaveScene.Level, "NextLevel", DaveScene.Asset<DaveLevel>("Level2", ("LevelName", next)));
        DaveScene.Run(2.5f);
        var wall = Prefab("PassWall", typeof(Logic_GamePassWall), typeof(BoxCollider));
        // The trigger collider is shown at the player's own position, so the overlap starts on the
        // next step without any movement.
        wall.GetComponent<BoxCollider>().isTrigger = true;
        LogicManager.Instance.ShowLogic(null, wall, DaveScene.Player.transform.position);
        DaveScene.Run(0.1f);
        Assert.Equal(GameState.GamePass, GameEntryBase.Instance.NowState);
        Assert.Contains(next, GameLevelData.Instance.UnlockedLevels);
        var saved = FileHelper.LoadSerializationClass<GameLevelData>(FileHelper.PathType.ApplicationSave, GameLevelData.FileName);
        Assert.Single(saved.UnlockedLevels, next);
    }

    [Fact]
    public void RestartAfterGameOverShowsPanelsAndColourAndPassesTheWallAndSwitchesOnce()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(2.5f);
        GiveMessageBoxButtons();
        var grey = GameEntry.ImportantEntityManager.GlobalVolume.profile.Add<ColorAdjustments>();
        // The sun and coin data objects are captured before the restart; they are then set after
        // death, so the reopened panels must read the current values.
        var (sun, coin) = (RoleData.Player.GetSunData(), RoleData.Player.GetCoinData());
        var second = DaveScene.Shotgun.CreateActiveItemData();
        // A second shotgun goes into the bag so that pressing Q later can be seen to equip exactly
        // this instance in the right-hand weapon slot.
        RoleData.Player.BagItems.GetInventory.AddItem(second);
        var wall = Prefab("PassWall", typeof(Logic_GamePassWall), typeof(BoxCollider));
        wall.GetComponent<BoxCollider>().isTrigger = true;
        // Pass reuses the same wall prefab before and after the restart, so the second call checks
        // that the wall still works in the restarted level.
        void Pass()
        {
            LogicManager.Instance.ShowLogic(null, wall, DaveScene.Player.transform.position);
            DaveScene.Run(0.1f);
            Assert.Equal(GameState.GamePass, GameEntryBase.Instance.NowState);
        }

        Pass();
        var player = DaveScene.Player;
        player.GetInterface<IHealth>().DoDelta(DamageInfo.Create(DaveScene.Zombie, player, 1000, default, default, 0));
        DaveScene.Run(3.2f);
        (sun.Value, coin.Value) = (25, 7);
        Buttons(UIType.MessageBox)[0].onClick.Invoke();
        DaveScene.Run(0.3f);
        // After the restart, the sun, coin and health panels show 25, 7 and full health 100, and
        // the saturation returns to 0.
        Assert.Equal(new[] { "25", "7", "100" }, Array.ConvertAll(new[] { UIType.SunData, UIType.CoinData, UIType.PlayerBloodShow }, Text));
        Assert.Equal(0, grey.saturation.value);
        DaveScene.Run(2f);
        Assert.Equal("第一关", Text(UIType.Tips));
        Input.SetKey(KeyCode.Q, true);
        DaveScene.Run(0.05f);
        Input.SetKey(KeyCode.Q, false);
        Assert.Same(second, DaveScene.Player.GetInterface<IWeaponSlots>().GetEquipmentByBodyPoint(BodyPointType.RightWeaponPos).GetActiveItemData());
        Pass();
    }
}

/// <summary>
/// Treats two vectors as equal when their distance is at most the given tolerance.
/// </summary>
class Vector3Near : System.Collections.Generic.IEqualityComparer<Vector3>
{
    readonly float _d;
    public Vector3Near(float d) => _d = d;
    public bool Equals(Vector3 a, Vector3 b) => Vector3.Distance(a, b) <= _d;
    /// <summary>
    /// The constant hash puts every vector in one bucket, which makes any hash-based lookup fall
    /// back on Equals. This is enough for Assert.Equal.
    /// </summary>
    public int GetHashCode(Vector3 v) => 0;
}
