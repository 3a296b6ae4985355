/*
 * Marks whether something is free or in use; only two states exist.
 */
namespace GARMERO.Pool
{
    public enum UsingState
    {
        Free,
        Using
    }
}
