/*
 * Three drop options; Drop has value zero, so it is the default.
 */
namespace GARRIREX
{
    public enum TwoHandedDropMechanic
    {
        Drop,
        Transfer,
        None
    }
}
