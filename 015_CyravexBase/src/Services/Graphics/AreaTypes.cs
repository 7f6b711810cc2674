namespace Cyravex.Base.Services.Graphics
{
    /// <summary>
    /// Zeigt die verschiedenen möglichen Area-Typen an.
    /// </summary>
    public enum AreaTypes
    {
        Accessory = 0,
        ActionField = 1,
        Port = 2,
        NetworkInterface = 3,
        Slot = 4,
        Rack = 5,

        /// <summary>
        /// Kept far from the contiguous values so new area types fit below it.
        /// </summary>
        Others = 999,

        // Members that 016 uses (another version of this enum); added after the existing ones.
        DefinedDistanceGroup
    }
}
