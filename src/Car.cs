/*
 * Shows the player's sellable storage items a page at a time as in-world cards, one per Point
 * anchor, and keeps them in WillSells so they can go back to the pool. nowShowIndex holds the
 * storage index just past the last scanned item. Paging and storage changes clear the cards, move
 * that index and call ShowItem to refill. Scene enter subscribes Fresh to storage changes and
 * scene exit removes it.
 */
using UnityEngine;
using GARMERO.GameProgress;
using System.Collections.Generic;
using GARMERO.UI;
using GARMERO.Item;
using GARMERO.Data;

public class Car : MonoBehaviour, ISceneEnter, ISceneExit
{
    public UI_InWorldItem CarItem;

    public List<Transform> Point;

    public List<GameObject> WillSells;

    public List<ActiveItemData> Storages
    {
        get
        {
            return RoleData.Player.GetStorages();
        }
    }

    private int nowShowIndex;
    public void OnSceneEnter(SceneType sceneType)
    {
        nowShowIndex = ShowItem(0);
        RoleData.Player.OnStorageChange += Fresh;
    }

    private void ClearAllItem()
    {
        foreach (var item in WillSells)
        {
            CarItem.BackToPool(item);
        }
        WillSells.Clear();

    }

    private void Fresh(ActiveItemData activeItemData)
    {
        ClearAllItem();
        // Stepping back one page size from the end index aims at the start of the page on screen.
        // For example, index 6 with 3 points redraws from 3, clamped at zero.
        nowShowIndex -= Point.Count;
        if (nowShowIndex < 0)
        {
            nowShowIndex = 0;
        }
        nowShowIndex = ShowItem(nowShowIndex);
    }

    private int ShowItem(int beginIndex)
    {
        //开始生成
        int genCount = Point.Count;
        int createdCount = 0;
        int i = beginIndex;
        // Stops at the end of storage or once every Point anchor is filled. Nulls and items
        // without the Sell flag are passed over without using an anchor.
        for (; i < Storages.Count && createdCount < genCount; i++)
        {
            ActiveItemData activeItemData = Storages[i];
            if (activeItemData != null && activeItemData.ItemData.ItemType.HasFlag(ItemType.Sell))
            {
                var target = CarItem.CreateInWorldUI(null, Point[createdCount].position, activeItemData);
                target.GetInterface<IUIBindData<CarCardData>>().BindData(
                    new CarCardData(activeItemData.ItemData.ItemSprite, activeItemData.ItemData.ItemName, activeItemData.ItemData.GetPrice())
                    );
                target.GetInterface<IUIBindData<IntegerVariable>>().BindData(RoleData.Player.GetCoinData());
                target.GetInterface<IUIBindData<RoleData>>().BindData(RoleData.Player);
                WillSells.Add(target);
                createdCount++;
            }
        }

        // Returns the storage index after the last scanned item, skipped items included.
        return i;
    }


    public void NextPage()
    {
        ClearAllItem();
        // Past the last item, paging wraps back to the start.
        if (nowShowIndex >= Storages.Count)
        {
            nowShowIndex = 0;
        }
        nowShowIndex = ShowItem(nowShowIndex);
    }

    public void PrePage()
    {
        ClearAllItem();
        // The index sits one past the shown page, so going back two page sizes reaches the
        // previous page. For example, 3 points and index 6 after showing items 3 to 5 restart at
        // 0.
        nowShowIndex -= Point.Count * 2;
        if (nowShowIndex < 0)
        {
            nowShowIndex = 0;
        }

        Debug_M.Log($"nowShowIndex after decrement: {nowShowIndex}");

        nowShowIndex = ShowItem(nowShowIndex);
    }

    public void OnSceneExit()
    {
        RoleData.Player.OnStorageChange-=Fresh;
    }
}
