namespace GARMERO.Combat
{
    /// <summary>
    /// 阵营：不同阵营互为敌人；Null（死亡）与 Stealth（冲刺中）谁也打不到
    /// </summary>
    public enum CampType
    {
        Null,
        Stealth,
        Player,
        Zombie,
    }
}
