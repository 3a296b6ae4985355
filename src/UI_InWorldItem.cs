/*
 * Item data that creates in-world UI objects. CreateInWorldUI stores the given UI data in a field,
 * creates the logic object, then clears the field. OnLogicInit applies sprite, text and font
 * colour from that field to the interfaces found on the object, but only while the field holds a
 * value.
 */
using UnityEngine;
using GARMERO.GameProgress;
using GARMERO.Item;
using GARMERO.UI;
[CreateAssetMenu(fileName = "UI_InWorldItem", menuName = "GameMain/ItemData/UI_InWorldItem", order = 1)]
public class UI_InWorldItem : ItemData
{
    private UIActiveData? needUseActiveData;

    public GameObject CreateInWorldUI(UIActiveData? uiActiveData = null, Vector3? pos = null, ActiveItemData activeItemData = null)
    {
        needUseActiveData = uiActiveData;
        var created = CreateLogicGo(pos, activeItemData);
        needUseActiveData = null;
        return created;
    }

    public override void OnLogicInit(GameObject willspawnLogic)
    {
        // With no stored value, nothing is applied.
        if (!needUseActiveData.HasValue)
        {
            return;
        }
        UIActiveData uiActiveData = needUseActiveData.Value;
        IUISprite iUISprite;
        if(uiActiveData.Sprite != null && willspawnLogic.TryGetInterface<IUISprite>(out iUISprite))
        {
            iUISprite.SetImage(uiActiveData.Sprite);
        }

        IUIText iUIText;
        // An empty text leaves the object's text unchanged.
        if (uiActiveData.Text.Length > 0 && willspawnLogic.TryGetInterface<IUIText>(out iUIText))
        {
            iUIText.SetText(uiActiveData.Text);
        }

        IUIColor iUIColor;
        if (uiActiveData.FontColor != null && willspawnLogic.TryGetInterface<IUIColor>(out iUIColor))
        {
            iUIColor.SetColor(uiActiveData.FontColor.Value);
        }
        
    }
}
