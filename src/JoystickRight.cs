/*
 * Writes the right stick's aim into the static positionX and positionY each frame, so readers need
 * no reference to this object. A press only starts dragging inside Radius. Releasing the button or
 * disabling the object sets both to zero.
 */
using UnityEngine;

/// <summary>
/// 右摇杆: 在摇杆半径内按下后, 手指相对摇杆中心的偏移除以半径(长度不超过1)就是瞄准方向, 松开归零
/// </summary>
public class JoystickRight : MonoBehaviour
{
    public static float positionX;
    public static float positionY;

    /// <summary>
    /// 摇杆半径(屏幕像素), 摇杆中心是本物体的屏幕坐标
    /// </summary>
    public float Radius = 100;
    bool _dragging;

    void Update()
    {
        Vector2 offset = Input.mousePosition - transform.position;
        if (Input.GetMouseButtonDown(0) && offset.magnitude <= Radius)
        {
            _dragging = true;
        }
        if (_dragging && Input.GetMouseButton(0))
        {
            // Example: with Radius 100, a finger 200 px to the right gives (2,0), which is clamped
            // to (1,0).
            offset = Vector2.ClampMagnitude(offset / Radius, 1);
            positionX = offset.x;
            positionY = offset.y;
        }
        else
        {
            _dragging = false;
            positionX = 0;
            positionY = 0;
        }
    }

    void OnDisable()
    {
        _dragging = false;
        positionX = 0;
        positionY = 0;
    }
}
