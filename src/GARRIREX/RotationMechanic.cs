/*
 * Two rotation options; Snap has value zero, so it is the default.
 */
namespace GARRIREX {
    public enum RotationMechanic {
        Snap,
        Smooth
    }
}
