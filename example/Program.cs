using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;

// The host's part: build the first scene, run the frame loop with scripted input, print how it ended.
DaveScene.Build(debug: true);
DaveScene.Run(2.5f);
Debug.Log($"[host] input open, player at {DaveScene.Player.transform.position}");

// Walk right for a second, then stand, aim at the zombie and fire.
Input.SetKey(KeyCode.D, true);
DaveScene.Run(1f, Aim);
Input.SetKey(KeyCode.D, false);
Input.SetMouseButton(0, true);
DaveScene.Run(1.5f, Aim);
Input.SetMouseButton(0, false);
DaveScene.Run(5.5f, Aim);

var zombie = DaveScene.Zombie;
Debug.Log($"[host] t={Time.time:0.00}s level={LevelManager.Instance.NowLevel.LevelName}");
Debug.Log($"[host] player at {DaveScene.Player.transform.position}, face {DaveScene.Player.GetInterface<IFlipAble>().GetFace()}, health {DaveScene.Player.GetInterface<IHealth>().CurrentHealth.Value}, sun {GARMERO.Data.RoleData.Player.GetSunData().Value}");
Debug.Log(zombie == null ? "[host] zombie gone" : $"[host] zombie at {zombie.transform.position}, health {zombie.GetInterface<IHealth>().CurrentHealth.Value}");

static void Aim()
{
    var zombie = DaveScene.Zombie;
    if (zombie != null && Logic_Camera.Instance != null)
    {
        Input.mousePosition = Logic_Camera.Instance.Camera.WorldToScreenPoint(zombie.transform.position + Vector3.up);
    }
}
