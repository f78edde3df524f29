/*
 * Has the same members as TrackableDevice, but it is a separate type, so converting between them
 * needs a cast.
 */
namespace GARRIREX
{
    public enum TrackableXRDevice
    {
        HMD,
        LeftController,
        RightController
    }
}
