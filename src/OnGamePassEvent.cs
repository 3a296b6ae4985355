/*
 * Event payload that carries completion text and an optional icon. The icon defaults to null when
 * only the text is given.
 */
using GARMERO;
using UnityEngine;
using UnityEngine.UI;
using VContainer;
using VContainer.Unity;
using GARMERO.UI;
using MessagePipe;
using Cysharp.Threading.Tasks;
using GARMERO.Pool;
using DG.Tweening;

public struct OnGamePassEvent
{
   public string CompelateInfo;
   public Sprite CompelateIcon;
    public OnGamePassEvent(string compelateInfo, Sprite compelateIcon = null)
    {
        this.CompelateInfo = compelateInfo;
        this.CompelateIcon = compelateIcon;
    }
}
