namespace GARRIREX
{
    /// <summary>
    /// Determines where to pull XRInput from
    /// </summary>
    public enum XRInputSource
    {
        /// <summary>
        /// XRInput is zero, so an unset source reads from XRInput by default.
        /// </summary>
        XRInput,
        OVRInput,
        SteamVR,
        Pico,
        UnityInput
    }
}
