using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using UnityEngine;
using GARMERO.Item;
using GARMERO.Data;

/// <summary>
/// Treasure item: its ground object gets a link to this data, and picking it up plays the award
/// effect and sound.
/// </summary>
public class Item_Treasure : ItemData
{
    public PlayerSkill PlayerSkill;
    public FxData Award_FX;
    public SoundDataNormal Award_Sound;
    public float IConScale = 1;

    public override GameObject CreateGroundItem(Vector3? spawnPos = null, ActiveItemData activeItme = null)
    {
        var goIns = base.CreateGroundItem(spawnPos, activeItme);
        // The ground prefab must have GroundItem_Treasure on it, or this line fails.
        goIns.GetComponent<GroundItem_Treasure>().SetData(this);


        return goIns;
    }

    public virtual void PickTreasure(GameObject trigger, GameObject self)
    {
        Debug_M.Log("拾取物品:" + name);
        // OnPickAction is passed as the effect's callback: the treasure's skill is granted when the
        // effect ends, and a subclass can add to the reward there.
        Award_FX.PlayFx(self.transform.position, default(Vector3), null, OnPickAction);
        Award_Sound.PlaySound(self.transform.position, 1);
    }

    protected virtual void OnPickAction()
    {
        RoleData.Player.AddSkill(PlayerSkill);
    }
}
