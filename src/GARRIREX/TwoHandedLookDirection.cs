/*
 * Two look directions; Horizontal has value zero, so it is the default.
 */
namespace GARRIREX
{
    public enum TwoHandedLookDirection
    {
        Horizontal,
        Vertical
    }
}
