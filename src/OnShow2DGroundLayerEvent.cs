using UnityEngine;

/// <summary>
/// 为 Needer 生成了一块2D地面; 其余物体据 ID 关闭与它的碰撞
/// </summary>
public struct OnShow2DGroundLayerEvent
{
    public GameObject Needer;
    public Collider2D GroundCollider2D;
    public int ID;

    public OnShow2DGroundLayerEvent(GameObject needer, Collider2D groundCollider2D, int id)
    {
        Needer = needer;
        GroundCollider2D = groundCollider2D;
        ID = id;
    }
}
