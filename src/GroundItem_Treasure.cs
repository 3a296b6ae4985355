/*
 * Ground treasure chest that shows an item's sprite and opens when triggered. OnShow builds
 * AddOnTrigger. SetData stores the treasure, runs that action on any ITriggerObj to subscribe
 * OnTrigger, and sets the sprite and scale. OnTrigger hides the shadow, lets the treasure handle
 * the pickup, stops the animator, unsubscribes and returns to the pool. OnShow must therefore run
 * before SetData.
 */
using System;
using GARMERO;
using GARMERO.GameProgress;
using UnityEngine;

/// <summary>
/// 地面掉落的宝箱
/// </summary>
public class GroundItem_Treasure : Logic
{
    private ITriggerObj iTriggerObj;

    private Item_Treasure itemTreasure;

    private SpriteRenderer _spriteRenderer;

    private Animator _animator;

    private Action<ITriggerObj> AddOnTrigger;

    private void Awake()
    {
        _spriteRenderer=transform.FindDeep("Render").GetComponent<SpriteRenderer>();
        _animator=gameObject.GetComponent<Animator>();
    }

    protected override void OnShow()
    {
        base.OnShow();
        if (_spriteRenderer==null)
        {
            Debug.Log("No _spriteRenderer");
            return;
        }

        AddOnTrigger=iT =>
        {
            this.iTriggerObj = iT;
            iT.SubTriggerCallBack(OnTrigger);
        };
    }

    public void SetData(Item_Treasure treasureData)
    {
        this.itemTreasure=treasureData;
        gameObject.TryGetInterfaceRunAction<ITriggerObj>(AddOnTrigger);

        this._spriteRenderer.sprite=itemTreasure.ItemSprite;

        // The renderer is scaled uniformly by IConScale, so 1.5 gives (1.5, 1.5, 1.5).
        _spriteRenderer.transform.localScale=Vector3.one*treasureData.IConScale;
    }

    public void OnTrigger(GameObject hit)
    {
        gameObject.TryGetInterfaceRunAction<IShadow>(closeShadow);
        //表现,直接打开
        itemTreasure.PickTreasure(gameObject,hit);

        _animator.Play("stop");
        _animator.enabled=false;

        if (iTriggerObj != null)
        {
            iTriggerObj.UnSubTriggerCallBack(OnTrigger);
        }

        BackToPool();
    }

    private Action<IShadow> closeShadow = sha => sha.ShowShadow(false);
    

}
