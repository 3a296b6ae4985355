using UnityEngine;

public interface IInputManager
{
    void SetPlayerInputEnable(ControllerState controllerState, int level = 1);
    Vector3 GetMouseWorldPos(bool isUi = false);
    Vector3 GetWorldPosByMouse(bool isUi = false);
    Vector3 GetUIScreenPosByMouse(RectTransform uiElement = null, bool isUi = false);
    void TriggerAim(bool aim, Vector3 screepos);
}
