namespace GARRIREX
{
    public enum SDKProvider
    {
        /// <summary>
        /// Explicit zero makes a default-initialized field read as Unknown, not an SDK.
        /// </summary>
        Unknown = 0,
        OculusSDK = 1, // Normal Oculus SDK, such as Quest or Quest 2
        OpenVR = 2,        // Other GENERIC things like Oculus PC SDK, SteamVR, etc
    }
}
