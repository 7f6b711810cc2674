namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// This is enum will be used to makre if we are going to determine a curve
    /// via Characteristic type (using above SimpleCharacteristicType enum), or, 
    /// directly derive from load points (Using the respective SimpleLoadModePoint)
    /// This is to be done to cater requirement for showing Load points for Base load, in case of LWN
    /// Machine tool.
    /// </summary>
    public enum CharacteristicCurve
    {
        /// <summary>
        /// The characteristic kinds build the curve from a characteristic type, and the points
        /// kinds build it from the load points directly.
        /// </summary>
        BaseLoadCharacteristic,
        OverloadCharacteristic,
        BaseLoadPoints,
        OverloadPoints,

        // curves the load characteristic calculation of 255 also reads when present
        ControlMargin,
        Utilization
    }
}
