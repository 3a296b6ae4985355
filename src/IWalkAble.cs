using UnityEngine;

public interface IWalkAble : IMovement
{
    /// <summary>
    /// 按当前方向走一帧，关闭移动时也生效
    /// </summary>
    void OrderMove();

    void SetPosition(Vector3 position);

    /// <summary>
    /// 移动方向和朝向是否一致（不动也算一致）
    /// </summary>
    bool IsFaceMoveSame();
}
