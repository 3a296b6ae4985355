/// <summary>
/// Each value equals the name of the BuffData asset it stands for.
/// </summary>
public enum BuffType
{
    Buff_Angry,
    Buff_TargetIsPlayer,
    Buff_TargetIsPlayerForever,
    Buff_PlayerWound,
    Buff_PlayerBeCatched,
    Buff_PlayerDie
}
