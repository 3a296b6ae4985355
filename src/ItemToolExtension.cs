/*
 * Picks up the nearest pickable object around a point for a tool's user. It gathers colliders on
 * the given layers and keeps the IPickedAble whose transform is closest to pos. If one is found,
 * it calls PickedUp with the user.
 */
using GARMERO;
using UnityEngine;

public static class ItemToolExtension
{

    public static void PickSomeThingAround(this ToolItem toolItem,LayerMask layerMask,Vector3 pos,float radius=1)
    {
        var colls= Physics.OverlapSphere(pos, radius, layerMask);
        IPickedAble pickedAble = null;
        float minDistance = float.PositiveInfinity;
        foreach (var coll in colls)
        {
            var targetPickedAble= coll.gameObject.GetInterface<IPickedAble>();
            if (targetPickedAble!=null)
            {
                float distance=Vector3.Distance(pos, coll.transform.position);
                // The strict comparison keeps the earlier collider when distances tie.
                if (distance<minDistance)
                {
                    pickedAble = targetPickedAble;
                    minDistance = distance;
                }
            }
        }

        if (pickedAble!=null)
        {
            pickedAble.PickedUp(toolItem.User);
        }
    }
}
