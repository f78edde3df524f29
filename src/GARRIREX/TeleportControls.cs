/*
 * Four teleport control choices; None is value three, so it is not the default.
 */
namespace GARRIREX {
    public enum TeleportControls {
        ThumbstickRotate,
        ThumbstickDown,
        BButton,
        None
    }
}
