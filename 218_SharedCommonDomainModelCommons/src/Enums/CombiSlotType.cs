namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Slot type of combi line-module.
    /// </summary>
    public enum CombiSlotType
    {
        /// <summary>
        /// Zero, and the default for an unset slot. Real slots start at 1.
        /// </summary>
        UNKNOWN = 0,
        /// <summary>
        /// spindle slot
        /// </summary>
        Spindle = 1,
        /// <summary>
        /// First available feed slot
        /// </summary>
        Feed1 = 2,
        /// <summary>
        /// Second available feed slot
        /// </summary>
        Feed2 = 3,
        /// <summary>
        /// Third available feed slot
        /// </summary>
        Feed3 = 4,
        /// <summary>
        /// First expansion slot
        /// </summary>
        Expansion1 = 5,
        /// <summary>
        /// Second expansion slot
        /// </summary>
        Expansion2 = 6,
        CombiPowerSupply = 7,
        SequenceControl = 8
    }
}
