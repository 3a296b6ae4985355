/*
 * Checks UIManager's panel rules and a few UI-driven features. A panel opens once, opening it
 * again closes it, repeat: true reopens it with new data, unknown names are ignored, CloseAll
 * closes everything, and Canshow limits a panel to a scene type. Pause is toggled by Escape,
 * in-world items are filled from their spawn data, and the car pages through the player's sellable
 * storage and sells cards for coins.
 */
using System.Linq;
using GARMERO.Data;
using GARMERO.GameProgress;
using GARMERO.Item;
using GARMERO.UI;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static StartTests;

public class UITests
{
    [Fact]
    public void PanelsOpenOnceToggleClosedAndAreGatedByScene()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(2.5f);
        var ui = UIManager.Instance;
        ui.OpenUI(UIType.GameMessage, new UIActiveData(text: "a"));
        Assert.Equal("a", Text(UIType.GameMessage));
        // Opening an open panel without repeat toggles it closed instead of updating it; c then
        // opens it, and d with repeat replaces its text.
        ui.OpenUI(UIType.GameMessage, new UIActiveData(text: "b"));
        Assert.Null(UIManager.GetUI(UIType.GameMessage));
        ui.OpenUI(UIType.GameMessage, new UIActiveData(text: "c"));
        ui.OpenUI(UIType.GameMessage, new UIActiveData(text: "d"), repeat: true);
        Assert.Equal("d", Text(UIType.GameMessage));
        ui.OpenUI("Nope");
        Assert.Null(UIManager.GetUI("Nope"));

        ui.CloseAll();
        Assert.Null(UIManager.GetUI(UIType.GameMessage));
        Assert.Null(UIManager.GetUI(UIType.SunData));

        // Limiting AnimButton to the menu scene makes the open call in the level do nothing; after
        // GoToMenu the same call shows it.
        ui.AnimButton.Canshow = SceneType.Menu;
        ui.OpenUI(UIType.AnimButton);
        Assert.Null(UIManager.GetUI(UIType.AnimButton));
        LevelManager.Instance.GoToMenu();
        DaveScene.Run(0.1f);
        ui.OpenUI(UIType.AnimButton);
        Assert.NotNull(UIManager.GetUI(UIType.AnimButton));
    }

    // The cancel input (Escape) opens the pause panel; pressed again, it closes it.
    [Fact]
    public void PauseStopsTimeAndInputUntilClosed()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(2.5f);
        var input = GameEntry.InputManager.PlayerInput;
        PressEscape();
        Assert.Equal(0, Time.timeScale);
        Assert.False(input.PlayerEnabled);
        PressEscape();
        Assert.Null(UIManager.GetUI(UIType.Pause));
        Assert.Equal(1, Time.timeScale);
        Assert.True(input.PlayerEnabled);
    }

    /// <summary>
    /// Each call holds Escape for one 0.05 s step, then releases it and runs another step, so a
    /// second call starts from a released key.
    /// </summary>
    static void PressEscape()
    {
        Input.SetKey(KeyCode.Escape, true);
        DaveScene.Run(0.05f);
        Input.SetKey(KeyCode.Escape, false);
        DaveScene.Run(0.05f);
    }

    [Fact]
    public void InWorldItemFillsOnlyTheSpawnGivenData()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(0.1f);
        var (sprite, red) = (new Sprite("Coin"), new Color(1, 0, 0));
        var first = DaveScene.InWorldUI.CreateInWorldUI(new UIActiveData(text: "卖", sprite: sprite, fontColor: red), new Vector3(1, 2, 0));
        var show = first.GetComponent<UI_InWorld_Show>();
        Assert.Equal(("卖", sprite, red), (show.Text.text, show.ContentShow.sprite, show.Text.color));
        Assert.Equal(new Vector3(1, 2, 0), first.transform.position);
        // A copy made without spawn data keeps an empty text, so only data passed to
        // CreateInWorldUI fills the fields.
        Assert.Equal("", DaveScene.InWorldUI.CreateLogicGo().GetComponent<UI_InWorld_Show>().Text.text);
    }

    [Fact]
    public void CarPagesTheSellableStorageAndSellsACard()
    {
        DaveScene.Build(debug: false);
        var card = Prefab("Card", typeof(UI_InWorld_CarCard), typeof(GARMERO.Item.DragSystem.UI_InWorld_ClickAble), typeof(SpriteRenderer), typeof(TextMeshPro));
        var c = card.GetComponent<UI_InWorld_CarCard>();
        (c.ContentShow, c.Text, c.Price) = (card.GetComponent<SpriteRenderer>(), card.GetComponent<TextMeshPro>(), new GameObject("Price", typeof(TextMeshPro)).GetComponent<TextMeshPro>());
        c.SellSound = DaveScene.Asset<SoundDataNormal>("Sell", ("Clip", new AudioClip("sell", 0.1f)));
        var car = Prefab("Car", typeof(Car)).GetComponent<Car>();
        car.CarItem = DaveScene.Asset<UI_InWorldItem>("CarItem", ("LogicPrefab", card));
        // Two points make pages of two cards; the second point at Vector3.right is where the
        // second card of each page is placed.
        car.Point = Enumerable.Range(0, 2).Select(i => new GameObject("P" + i).transform).ToList();
        car.Point[1].position = Vector3.right;
        car.WillSells = new();
        // The car is registered as a scene object of the level, so the copy checked later is the
        // one the level spawns.
        DaveScene.Set(DaveScene.Level, "SceneObjects", new[] { car.gameObject });
        for (var i = 0; i < 5; i++)
        {
            // Five sellable items S0 to S4 priced 10 to 14 are stored, with a non-sell item U
            // right after S0, which the pages must skip.
            var sellable = DaveScene.Asset<ItemData>("S" + i, ("ItemName", "S" + i), ("ItemType", ItemType.Sell), ("Price", 10 + i));
            RoleData.Player.AddStoragesItem(sellable.CreateActiveItemData());
            if (i == 0)
            {
                RoleData.Player.AddStoragesItem(DaveScene.Asset<ItemData>("U").CreateActiveItemData());
            }
        }

        DaveScene.Run(0.1f);
        var shown = Object.FindObjectsOfType<Car>()[0];
        string Page() => string.Join(",", shown.WillSells.Select(w => w.GetComponent<UI_InWorld_CarCard>().Text.text));
        Assert.Equal("S0,S1", Page());
        Assert.Equal(Vector3.right, shown.WillSells[1].transform.position);
        shown.NextPage();
        Assert.Equal("S2,S3", Page());
        // Selling S2 at price 12 makes the coin value 12 and removes it from the storage, so the
        // second page refills as S3, S4.
        shown.WillSells[0].GetComponent<UI_InWorld_CarCard>().Sell();
        Assert.Equal(12, RoleData.Player.GetCoinData().Value);
        Assert.Equal("S3,S4", Page());
        // Next on the last page goes back to S0, S1, while PrePage on the first page stays there.
        shown.NextPage();
        Assert.Equal("S0,S1", Page());
        shown.PrePage();
        Assert.Equal("S0,S1", Page());
    }
}
