/*
 * Asset holding three configurable name strings, defaulting to Top, Mid and Bottom.
 */
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu(fileName = "BodyPartData", menuName = "GameMain/EntityData/BodyPartData/NormalBodyPartData", order = 1)]
public class BodyPartData : ScriptDataBase
{
    public string Up = "Top";
    public string Mid = "Mid";
    public string Bottom = "Bottom";
}
