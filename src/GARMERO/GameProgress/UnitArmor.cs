/*
 * A unit part whose Show and Hide hooks do nothing, adding no behaviour.
 */
namespace GARMERO.GameProgress
{
    /// <summary>
    /// 更换装甲
    /// </summary>
    public class UnitArmor:UnitBase
    {
        public override void Show()
        {
    
        }

        public override void Hide()
        {
        }
    }
}
