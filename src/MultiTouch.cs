/*
 * Polled through VContainer's Tick. A press records the position and the unscaled time. The first
 * tick without the button held ends the press and tests distance and duration, and OnSwipe
 * receives the normalized direction.
 */
using System;
using UnityEngine;
using VContainer.Unity;

/// <summary>
/// 滑动手势: 按下后在 MaxSwipeTime 秒内移动超过 MinSwipeDistance 像素再松开, 发出滑动方向
/// </summary>
public class MultiTouch : ITickable
{
    public event Action<Vector2> OnSwipe;
    public float MinSwipeDistance = 50;
    public float MaxSwipeTime = 0.5f;

    private bool _touching;
    private Vector2 _beginPos;
    private float _beginTime;

    public void Tick()
    {
        if (Input.GetMouseButtonDown(0))
        {
            _touching = true;
            _beginPos = Input.mousePosition;
            // Unscaled time keeps the time window correct while the game is paused or slowed.
            _beginTime = Time.unscaledTime;
        }
        else if (_touching && !Input.GetMouseButton(0))
        {
            _touching = false;
            var delta = (Vector2)Input.mousePosition - _beginPos;
            if (delta.magnitude >= MinSwipeDistance && Time.unscaledTime - _beginTime <= MaxSwipeTime)
            {
                OnSwipe?.Invoke(delta.normalized);
            }
        }
    }
}
