/*
 * Three trackable devices; HMD has value zero, so it is the default.
 */
namespace GARRIREX
{
    public enum TrackableDevice
    {
        HMD,
        LeftController,
        RightController
    }
}
