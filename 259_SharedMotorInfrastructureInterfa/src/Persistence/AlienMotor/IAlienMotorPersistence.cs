namespace Shared.Motor.Infrastructure.Interfaces.Persistence.AlienMotor
{
    using Shared.Common.DomainModel.Commons.Enums;
    using Shared.Common.Infrastructure.Commons.NumericValue;
    using Shared.Motor.Infrastructure.Interfaces.Persistence.AlienMotor.DataModels;

    /// <summary>
    /// Provides write access to the raw SizerMotor properties. Adapters inside subdomains are responsible for
    /// translating those primitives into domain value objects.
    /// </summary>
    public interface IAlienMotorPersistence : IReadOnlyAlienMotorPersistence
    {
        /// <summary>
        /// Sets the technology of the specified motor.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor instance.</param>
        /// <param name="technology">The technology to be set.</param>
        void SetTechnology(SizerMotor sizerMotor, PersistedTechnology technology);

        /// <summary>
        /// Sets the selection status of the output pulse frequency for a motor.
        /// </summary>
        /// <param name="sizerMotor">The motor for which to set the output pulse frequency selection status.</param>
        /// <param name="selection">True if the output pulse frequency should be selected, otherwise false.</param>
        void SetOutputPulseFrequencyIsSelected(SizerMotor sizerMotor, bool selection);

        /// <summary>
        /// Sets whether the power connection is selected for a motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor to modify.</param>
        /// <param name="selection">True if the power connection should be selected, false otherwise.</param>
        void SetPowerConnIsSelected(SizerMotor sizerMotor, bool selection);

        /// <summary>
        /// Sets the signal connection to be selected or not for the specified sizer motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor object.</param>
        /// <param name="selection">A boolean value indicating whether the signal connection should be selected.</param>
        void SetSignalConnIsSelected(SizerMotor sizerMotor, bool selection);

        /// <summary>
        /// Sets whether the speed limit based on maximum induced voltage is selected for a motor.
        /// </summary>
        /// <param name="sizerMotor">The motor.</param>
        /// <param name="selection">True if the speed limit based on maximum induced voltage is selected, otherwise false.</param>
        void SetSpeedLimitMaxInducedVoltageIsSelected(SizerMotor sizerMotor, bool selection);

        /// <summary>
        /// Sets the order number of a motor.
        /// </summary>
        /// <param name="sizerMotor">The motor for which to set the order number.</param>
        /// <param name="value">The order number to be set.</param>
        void SetOrderNumber(SizerMotor sizerMotor, string value);

        /// <summary>
        /// Sets the short name of a motor.
        /// </summary>
        /// <param name="sizerMotor">The motor to set the short name for.</param>
        /// <param name="value">The short name to set.</param>
        void SetShortName(SizerMotor sizerMotor, string value);

        /// <summary>
        /// Sets the "Is Siemens" flag for the specified SizerMotor.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor to update.</param>
        /// <param name="value">The new value for the "Is Siemens" flag.</param>
        void SetIsSiemens(SizerMotor sizerMotor, bool value);

        /// <summary>
        /// Sets the manufacturer of the specified motor when it is alien.
        /// </summary>
        /// <param name="sizerMotor">The motor to set the manufacturer for.</param>
        /// <param name="value">The manufacturer name to set.</param>
        void SetManufacturer(SizerMotor sizerMotor, string value);

        /// <summary>
        /// Sets the power cable variant for a specified sizer motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor.</param>
        /// <param name="variant">The power cable variant to set.</param>
        void SetPowerCableVariant(SizerMotor sizerMotor, PersistedPowerCableVariant? variant);

        /// <summary>
        /// Deletes the power cable variant from the persistence storage for a specified motor.
        /// </summary>
        /// <param name="sizerMotor">The motor.</param>
        void DeletePowerCableVariant(SizerMotor sizerMotor);

        /// <summary>
        /// Sets the power cable connector for a given sizer motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor.</param>
        /// <param name="connector">The power cable connector.</param>
        void SetPowerCableConnector(SizerMotor sizerMotor, PersistedPowerCableConnector? connector);

        /// <summary>
        /// Deletes the power cable connector from the persistence storage for a specified motor.
        /// </summary>
        /// <param name="sizerMotor">The motor.</param>
        void DeletePowerCableConnector(SizerMotor sizerMotor);

        /// <summary>
        /// Sets the cross section of the Power Cable of the given SizerMotor.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor.</param>
        /// <param name="crossSection">The cross section to set.</param>
        void SetPowerCableCrossSection(SizerMotor sizerMotor, string crossSection);

        /// <summary>
        /// Deletes the power cable cross section information for a specified motor.
        /// </summary>
        /// <param name="sizerMotor">The motor for which to delete the power cable cross section information.</param>
        void DeletePowerCableCrossSection(SizerMotor sizerMotor);

        /// <summary>
        /// Sets the signal type for a given SizerMotor.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor.</param>
        /// <param name="signalType">The signal type to set.</param>
        void SetSignalType(SizerMotor sizerMotor, PersistedSignalType? signalType);

        /// <summary>
        /// Deletes the signal type of the specified <see cref="SizerMotor"/> from the persistence.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor.</param>
        void DeleteSignalType(SizerMotor sizerMotor);

        /// <summary>
        /// Sets the signal connector of a sizer motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor.</param>
        /// <param name="connector">The signal connector.</param>
        void SetSignalConnector(SizerMotor sizerMotor, PersistedSignalConnector? connector);

        /// <summary>
        /// Deletes the signal connector of a specified motor.
        /// </summary>
        /// <param name="sizerMotor">The motor.</param>
        void DeleteSignalConnector(SizerMotor sizerMotor);

        /// <summary>
        /// Sets a value indicating whether the specified sizer motor can be used as a single safety encoder.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor.</param>
        /// <param name="value">True if the sizer motor can be used as a single safety encoder; otherwise, false.</param>
        void SetUsableAsSingleSafetyEncoder(SizerMotor sizerMotor, bool value);

        /// <summary>
        /// Sets a value indicating whether the current motor object is usable for a dual encoder safety.
        /// </summary>
        /// <param name="sizerMotor">The motor object to set the value for.</param>
        /// <param name="value">A boolean value indicating whether the current motor object is usable for a dual encoder safety.</param>
        void SetUsableForDualEncoderSafety(SizerMotor sizerMotor, bool value);

        /// <summary>
        /// Sets the numeric inputvalue for a specified property of a sizer motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor.</param>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="value">The value to be set.</param>
        void SetNumericInputValue(SizerMotor sizerMotor, string propertyName, NumericInputValue value);

        /// <summary>
        /// Deletes a numeric input value for a sizer motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor.</param>
        /// <param name="propertyName">The name of the property.</param>
        void DeleteNumericInputValue(SizerMotor sizerMotor, string propertyName);

        /// <summary>
        /// Sets the motor technology for a given sizer motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor to update.</param>
        /// <param name="technology">The technology to set for the sizer motor.</param>
        void SetMotorTechnology(SizerMotor sizerMotor, PersistedTechnology technology);

        /// <summary>
        /// Sets the motor solution for a given sizer motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor to update.</param>
        /// <param name="motorSolution">The motor solution to set for the sizer motor.</param>
        void SetMotorSolution(SizerMotor sizerMotor, MotorSolution motorSolution);
    }
}
