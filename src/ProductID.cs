/// <summary>
/// Integer ids grouped into nested classes by product kind: one for flowers and several for rays.
/// They are const fields, so callers compile the values in and can use them as switch case labels.
/// Changing a value means rebuilding every user.
/// </summary>
public class ProductID
{
    public class Flower
    {
        public const int SunFlower = -1852328601;
    }
    public class Ray
    {
        public const int Custom = -247269850;
        public const int BulletRay = -1823167905;
        public const int FindArmor = 1029515912;
        public const int FindGround = -2131067428;
        public const int FindGroundAndWaterGround = -2132081332;
        public const int FindGroundSound = -2138918698;
        public const int FindShadow = 653396273;
        public const int FindWalkGround = 2138756845;
        public const int FindWaterGround = -23555198;
        public const int GroudLayer2DJudgeGround = 744437955;
        public const int JudgeGroundAndWater = -1824636138;
        public const int PlayerFindGround = 1509168138;
        public const int Show2DGround = 1017574837;
        public const int HandItem = -1108353254;

    }
}
