namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Electrical braking ramp selected input
    /// </summary>
    public enum ElectricalBrakingRampSelectedInput
    {
        /// <summary>
        /// No selection
        /// </summary>
        NoSelection = 0,

        /// <summary>
        /// Deceleration factor
        /// </summary>
        DecelerationFactor,

        /// <summary>
        /// Time
        /// </summary>
        Time,

        /// <summary>
        /// Distance
        /// </summary>
        Distance
    }
}
