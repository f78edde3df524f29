namespace GARRIREX
{
    /// <summary>
    /// Lerp is zero, so rotation defaults to Lerp; None is the last value.
    /// </summary>
    public enum TwoHandedRotationType
    {
        Lerp,       // Use Lerp to update rotations
        Slerp,      // Use Slerp to update rotations
        LookAtSecondary,    // Rotate the item toward the secondary grab point
        None // No secondary rotation logic
    }
}
