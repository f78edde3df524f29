namespace GARRIREX
{
    /// <summary>
    /// Lerp is zero, so position smoothing applies unless None is chosen.
    /// </summary>
    public enum TwoHandedPositionType
    {
        Lerp,
        None // No secondary position logic
    }
}
