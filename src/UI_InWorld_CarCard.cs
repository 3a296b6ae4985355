/*
 * Shows a sellable card in the world. One BindData fills a sprite renderer and two text fields
 * from a CarCardData, and two others supply a shared integer variable and a role's storage. Sell
 * adds the card's price to that integer, removes this card's item from the role's storage and
 * plays a sound, so all three bindings must come before Sell.
 */
using GARMERO.Data;
using GARMERO.GameProgress;
using TMPro;
using UnityEngine;

public struct CarCardData
{
    public Sprite Sprite;
    public string Info;
    public int Price;
    public CarCardData(Sprite sprite, string info, int price)
    {
        this.Sprite = sprite;
        this.Info = info;
        this.Price = price;
    }
}

public class UI_InWorld_CarCard : Logic, GARMERO.UI.IUIBindData<CarCardData>, GARMERO.UI.IUIBindData<IntegerVariable>, GARMERO.UI.IUIBindData<RoleData>
{
    public SpriteRenderer ContentShow;
    public TMP_Text Text;
    public TMP_Text Price;
    private IntegerVariable _changeData;
    private CarCardData _carCardData;
    private RoleData _roleData;

    public SoundData SellSound;
    public void BindData(CarCardData data)
    {
        ContentShow.sprite = data.Sprite;
        Text.text = data.Info;
        // The price is shown after a "$:" prefix, so 250 displays as "$:250".
        Price.text = $"$:{data.Price}";
        _carCardData = data;
    }
    public void Sell()
    {
        _changeData.Value += _carCardData.Price;
        _roleData.RemoveStoragesItem(gameObject.GetActiveItemData());
        SellSound.PlaySound();
    }

    public void BindData(IntegerVariable data)
    {
        _changeData = data;
    }

    public void BindData(RoleData data)
    {
        _roleData = data;
    }
}
