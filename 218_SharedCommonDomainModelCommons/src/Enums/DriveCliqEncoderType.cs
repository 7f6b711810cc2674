namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Encodertype at DriveCliq encoder selection
    /// </summary>
    public enum DriveCliqEncoderType
    {
        /// <summary>
        /// The motor encoder plus up to two direct systems, matching the limit of two direct
        /// encoders per axis.
        /// </summary>
        None = 0,
        MotorEncoder = 1,
        DirectMeasuringSystem1 = 2,
        DirectMeasuringSystem2 = 3,
        // The temperature sensor endpoint of an axis (106's CableEndpointAdapter).
        Temperature = 4,

        // The name 180's motor endpoint gives its (motor) encoder.
        AbsoluteMultiturn = MotorEncoder,

        // The encoder modules a frequency converter's cabinet-option SMC reports (140's FreqConvEndpointAdapter).
        SMC20 = 5,
        SMC30 = 6
    }
}
