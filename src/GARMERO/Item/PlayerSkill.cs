namespace GARMERO.Item
{
    /// <summary>
    /// 玩家获得的技能
    /// </summary>
    public enum PlayerSkill
    {
        None,
        /// <summary>
        /// 阳光飞向玩家并被收集
        /// </summary>
        SunHand,
        /// <summary>
        /// 可以拾取并种花
        /// </summary>
        Flower,
    }
}
