namespace Shared.Motor.Infrastructure.Interfaces.Persistence.AlienMotor
{
    using Shared.Common.Infrastructure.Commons.NumericValue;
    using Shared.Motor.Infrastructure.Interfaces.Persistence.AlienMotor.DataModels;
    using Siemens.Sizer.UnitHandling;
    using Siemens.Sizer.UnitHandling.Ids;

    /// <summary>
    /// Provides read access to the raw alien motor properties of a SizerMotor.
    /// </summary>
    public interface IReadOnlyAlienMotorPersistence
    {
        /// <summary>
        /// Retrieves the technology of a motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor for which to retrieve the technology.</param>
        /// <returns>The technology of the motor, represented by the PersistedTechnology enum value.</returns>
        PersistedTechnology? GetTechnology(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves whether the output pulse frequency is selected in a motor.
        /// </summary>
        /// <param name="sizerMotor">The motor to check the output pulse frequency for.</param>
        /// <returns>True if the output pulse frequency is selected; otherwise, false.</returns>
        bool? GetOutputPulseFrequencyIsSelected(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves whether the power connection is selected for a motor or not.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor for which to retrieve the power connection selection.</param>
        /// <returns>True if the power connection is selected, otherwise false.</returns>
        bool? GetPowerConnIsSelected(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves whether the signal connection is selected for a motor or not.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor.</param>
        /// <returns>True if the signal connection is selected; otherwise, false.</returns>
        bool? GetSignalConnIsSelected(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves a value indicating whether the speed limit max induced voltage is selected for a motor.
        /// </summary>
        /// <param name="sizerMotor">The motor to check.</param>
        /// <returns>True if the speed limit max induced voltage is selected; otherwise, false.</returns>
        bool? GetSpeedLimitMaxInducedVoltageIsSelected(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves the order number of a motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor for which to retrieve the order number.</param>
        /// <returns>The order number of the motor.</returns>
        string GetOrderNumber(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves the short name of a motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor for which to retrieve the short name.</param>
        /// <returns>The short name of the motor.</returns>
        string GetShortName(SizerMotor sizerMotor);

        /// <summary>
        /// Indicates whether the motor manufacturer is Siemens = true or alien = false
        /// </summary>
        /// <param name="sizerMotor">the motor that is tested</param>
        bool GetIsSiemens(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves the manufacturer of the specified motor when it is alien !!
        /// </summary>
        /// <param name="sizerMotor">The motor to retrieve the manufacturer from.</param>
        /// <returns>The manufacturer of the alien motor.</returns>
        string GetManufacturer(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves the number of poles for the specified motor.
        /// </summary>
        /// <param name="sizerMotor">The motor for which to retrieve the number of poles.</param>
        /// <returns>The number of poles for the specified motor.</returns>
        NumericInputValue GetPoleCount(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves the power cable variant of a motor.
        /// </summary>
        /// <param name="sizerMotor">The motor for which to retrieve the power cable variant.</param>
        /// <returns>The power cable variant of the specified motor.</returns>
        PersistedPowerCableVariant? GetPowerCableVariant(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves the power cable connector of a motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor for which to retrieve the power cable connector.</param>
        /// <returns>The power cable connector of the motor, if available; otherwise, null.</returns>
        PersistedPowerCableConnector? GetPowerCableConnector(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves the cross-section of the Power Cable in mm2 for a motor.
        /// </summary>
        /// <param name="sizerMotor">The motor to retrieve the cross-section from.</param>
        /// <returns>The cross-section of the motor Power Cable.</returns>
        string GetPowerCableCrossSection(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves the signal type for a given SizerMotor.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor for which to retrieve the signal type.</param>
        /// <returns>The signal type for the given SizerMotor.</returns>
        PersistedSignalType? GetSignalType(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves the signal connector for a sizer motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor.</param>
        /// <returns>The signal connector for the specified sizer motor, or null if not found.</returns>
        PersistedSignalConnector? GetSignalConnector(SizerMotor sizerMotor);

        /// <summary>
        /// Determines whether the specified sizer motor can be used as a single safety encoder.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor to check.</param>
        /// <returns>True if the sizer motor can be used as a single safety encoder; otherwise, false.</returns>
        bool GetUsableAsSingleSafetyEncoder(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves a value indicating whether the specified motor can be used for dual encoder safety.
        /// </summary>
        /// <param name="sizerMotor">The motor to check.</param>
        /// <returns>True if the motor can be used for dual encoder safety; otherwise, false.</returns>
        bool GetUsableForDualEncoderSafety(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves a numeric input value for a sizer motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor.</param>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="unitGroupId">The unit group ID.</param>
        /// <param name="minValue">The minimum value.</param>
        /// <param name="maxValue">The maximum value.</param>
        /// <returns>The numeric input value for the specified sizer motor and property name.</returns>
        NumericInputValue GetNumericInputValue(SizerMotor sizerMotor, string propertyName, UnitGroupId unitGroupId, double minValue, double maxValue);

        /// <summary>
        /// Retrieves a value indicating whether the current technology belongs
        /// to a linear technology.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor for which to check if it processes linear technology.</param>
        /// <returns>true if the current technology belongs to a linear technology; otherwise, false.</returns>
        bool GetIsLinearTechnology(SizerMotor sizerMotor);
    }
}
