/*
 * Keeps a list of Spine skin names for each wearer and rebuilds the skeleton's skin from that
 * list. allSkinData maps each GameObject to a SkinData that holds its skeleton animation and its
 * nowSkin list; the map is recreated on Initialize and on every scene entry. WearClothes registers
 * a wearer on first use, adds new names, and rebuilds only if something changed. RemoveClothes
 * removes names and always rebuilds. ReplaceSkin skips nowSkin and applies the given skins
 * directly to a wearer that is already registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Spine;
using Spine.Unity;
using UnityEngine;
using Utility;
using static Utility.WearSkinDataExtension;


/// <summary>
/// 皮肤遵循以下规则
/// 需要更换的皮肤
/// 获取exsit皮肤
/// 重置换上去
/// 
/// 
/// </summary>
[CreateAssetMenu(fileName = "SpineManager", menuName = "GARMEROFrame/Manager/SpineManager", order = 1)]
public class SpineManager : ManagerBase<SpineManager>
{
    /// <summary>
    /// The map is static and keyed by GameObject. Entries are never removed one by one; they are
    /// only cleared when the map is recreated.
    /// </summary>
    static Dictionary<GameObject, Utility.SkinData> allSkinData;


    public override void Initialize()
    {
        base.Initialize();
        allSkinData = new Dictionary<GameObject, Utility.SkinData>();
    }

    public override void OnEnterScene()
    {
        base.OnEnterScene();
        allSkinData = new Dictionary<GameObject, Utility.SkinData>();
    }
    /// <summary>
    /// 替换皮肤
    /// </summary>
    /// <param name="equiper"></param>
    /// <param name="skins"></param>
    /// <returns></returns>
    public bool ReplaceSkin(GameObject equiper,WearSkinData skins)
    {
        if(skins!=null)
        {
            // The skin's name only labels it. It is built from the wearer and Time.time.
            var skin = new Skin($"Skin:{equiper}:{Time.time}");
            // Uses the indexer, so the wearer must already be registered by WearClothes. Otherwise
            // it throws KeyNotFoundException.
            Skeleton skeleton = allSkinData[equiper].SkeletonAnimation.Skeleton;
            foreach (var skinname in skins.NeedSkins)
            {
                // Names that the skeleton data does not know are skipped without notice.
                var skintorepalce = skeleton.Data.FindSkin(skinname);
                if (skintorepalce != null)
                {
                    skin.AddSkin(skintorepalce);
                }
            }
            skeleton.SetSkin(skin);
            // SetSlotsToSetupPose after SetSkin makes the new skin's attachments show at once.
            skeleton.SetSlotsToSetupPose();
            return true;
        }
        return false;
    }
    void FreshSkin(GameObject wearer)
    {
        // Rebuilds from the full nowSkin list, not from a change list. Removed names therefore
        // disappear and the remaining ones are combined into one new Skin.
        var ssData = allSkinData[wearer];
        var skin = new Skin($"Skin:{wearer}:{Time.time}");
        Skeleton skeleton = ssData.SkeletonAnimation.Skeleton;
        foreach (var item in ssData.nowSkin)
        {
            var skintorepalce = skeleton.Data.FindSkin(item);
            if (skintorepalce != null)
            {
                skin.AddSkin(skintorepalce);
            }
        }
        skeleton.SetSkin(skin);
        skeleton.SetSlotsToSetupPose();
    }
   

    public void WearClothes(GameObject wearer, string[] needSkins)
    {
        if (needSkins == null)
        {
            return;
        }
        if (!wearer)
        {
            return;
        }
        Utility.SkinData ssData;

        if (!allSkinData.ContainsKey(wearer))
        {
            var skeletonAnimation = wearer.GetComponentInChildren<ISkeletonAnimation>() ;
            if (skeletonAnimation == null)
            {
                return;
            }
            allSkinData.Add(wearer, new Utility.SkinData(skeletonAnimation));
        }
        ssData = allSkinData[wearer];
        bool needFresh = false;
        foreach (var skin in needSkins)
        {
            // Empty names and names already worn are skipped. For example, ["hat","","hat"] on an
            // empty list adds "hat" once and rebuilds once.
            if (!ssData.nowSkin.Contains(skin) && skin.Length > 0)
            {
                ssData.nowSkin.Add(skin);
                needFresh = true;
            }
        }
        if (needFresh)
        {
            FreshSkin(wearer);
        }
    }
    
    public bool WearClothes(GameObject wearer, WearSkinData wearSkinData)
    {
        if(wearSkinData==null)
        {
            return false;
        }
        if (!wearer)
        {
            return false;
        }
        Utility.SkinData ssData;

        if (!allSkinData.ContainsKey(wearer))
        {
            var skeletonAnimation = wearer.GetComponentInChildren<ISkeletonAnimation>();
            if (skeletonAnimation == null)
            {
                return false;
            }
            allSkinData.Add(wearer, new Utility.SkinData(skeletonAnimation));
        }
        ssData = allSkinData[wearer];
        bool needFresh = false;
        foreach (var skin in wearSkinData.NeedSkins)
        {
            // Checked one name at a time. If a name is unknown, it returns false without
            // rebuilding, but any earlier names in the list stay added to nowSkin.
            if(ssData.SkeletonAnimation.Skeleton.Data.FindSkin(skin)==null)
            {
                Debug_M.LogWorning($"wearer:{wearer}没有这件皮肤:{skin}");
                return false;
            }
            if (!ssData.nowSkin.Contains(skin) && skin.Length > 0)
            {
                ssData.nowSkin.Add(skin);
                needFresh = true;
            }
        }
        if (needFresh)
        {
            FreshSkin(wearer);
        }
        return true;

    }
    Color colorTransprent = new Color(0, 0, 0, 0);

    /// <summary>
    /// Only empties the list. The skeleton keeps its current look until the next rebuild.
    /// </summary>
    public void ClearCloth(GameObject wearer)
    {

        if (allSkinData.ContainsKey(wearer))
        {
            allSkinData[wearer].nowSkin.Clear();
        }
    }

    /// <summary>
    /// 擦掉几件衣服
    /// </summary>
    /// <param name="wearer"></param>
    /// <param name="needSkins"></param>
    public void RemoveClothes(GameObject wearer, string[] needSkins)
    {
        // Wearers that are not registered are ignored. Names not in the list have no effect, and
        // the skin is rebuilt even if nothing was removed.
        if (!allSkinData.ContainsKey(wearer))
        {
            return;
        }
        var skinData = allSkinData[wearer];
        foreach (var item in needSkins)
        {
            skinData.nowSkin.Remove(item);
        }
        FreshSkin(wearer);
    }
    /// <summary>
    /// 摘掉衣服 
    /// </summary>
    /// <param name="wearer"></param>
    /// <param name="wearSkinData"></param>
    public void RemoveClothes(GameObject wearer, WearSkinData wearSkinData)
    {
        // The implicit bool check shows WearSkinData is a Unity object, so a destroyed asset also
        // counts as missing.
        if (!wearSkinData)
        {
            return;
        }
        if (!wearer)
        {
            return;
        }
        if (!allSkinData.ContainsKey(wearer))
        {
            return;
        }
        var skinData = allSkinData[wearer];
        foreach (var skin in wearSkinData.NeedSkins)
        {
            skinData.nowSkin.Remove(skin);
        }
        FreshSkin(wearer);
    }
}
