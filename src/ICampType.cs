/*
 * Exposes a settable CampType, and a reset that takes an optional CampType and returns one.
 */
using GARMERO.Combat;

public interface ICampType
{
    CampType CampType { get; set; }
    CampType ResetCampType(CampType? campType = null);
}
