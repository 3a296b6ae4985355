using GARMERO.UI;
using TMPro;
using UnityEngine;

/// <summary>
/// UI object in the world that shows the text, sprite and font colour handed to it by
/// UI_InWorldItem.
/// </summary>
public class UI_InWorld_Show : Logic, IUIText, IUISprite, IUIColor
{
    public SpriteRenderer ContentShow;
    public TMP_Text Text;

    public void SetText(string text)
    {
        Text.text = text;
    }

    public void SetImage(Sprite sprite)
    {
        ContentShow.sprite = sprite;
    }

    public void SetColor(Color color)
    {
        Text.color = color;
    }
}
