namespace Shared.Motor.Infrastructure.Interfaces.Persistence
{
    using System;
    using System.Collections.Generic;
    using Shared.Common.DomainModel.Commons.Enums;
    using Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels;
    using Siemens.Sizer.Significance;
    using Siemens.Sizer.UnitHandling.Ids;

    /// <summary>
    /// Provides read access to the raw SizerMotor properties. Adapters inside subdomains are responsible for
    /// translating those primitives into domain value objects.
    /// </summary>
    public interface IReadOnlyMotorPersistence
    {
        /// <summary>
        /// Returns the Selected Base Type order number of the given SizerMotor.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor for which to retrieve the order number.</param>
        /// <returns>The Selected Base Type order number associated with the given SizerMotor.</returns>
        string GetSelectedBaseTypeOrderNumber(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves the short order number of the base type of this <see cref="SizerMotor"/> instance.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor for which to retrieve the short order number.</param>
        /// <returns>The short order number of the base type of this sizer motor.</returns>
        public string GetBaseTypeShortOptions(SizerMotor sizerMotor);

        /// <summary>
        /// Returns the raw order number of the Selected Base Type of the given SizerMotor.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor for which to retrieve the order number.</param>
        /// <returns>The Raw order number of the Selected Base Type associated with the given SizerMotor.</returns>
        string GetSelectedBaseTypeOrderNumberRaw(SizerMotor sizerMotor);

        /// <summary>
        /// Returns the product family of the Selected Base Type of the given SizerMotor.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor for which to retrieve the product family.</param>
        /// <returns>The product family of the Selected Base Type associated with the given SizerMotor.</returns>
        string GetSelectedBaseTypeProductFamily(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves the daily operating time of the specified <see cref="SizerMotor"/>.
        /// </summary>
        /// <param name="sizerMotor">The motor for which to retrieve the daily operating time.</param>
        /// <returns>Daily operating time</returns>
        int GetDailyOperatingTime(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the override status of the operating frequency for the specified SizerMotor.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor for which to retrieve the operating frequency override status.</param>
        /// <returns>A value indicating whether the operating frequency override is enabled.</returns>
        bool GetOperatingFrequencyOverride(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the override status of the service factor for the specified SizerMotor.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor for which to retrieve the service factor override status.</param>
        /// <returns>A value indicating whether the service factor override is enabled.</returns>
        bool GetServiceFactorOverride(SizerMotor sizerMotor);

        /// <summary>
        /// Returns the operating frequency value for the specified <see cref="SizerMotor"/>.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor for which to retrieve the operating frequency value.</param>
        /// <returns>The operating frequency value for the specified SizerMotor.</returns>
        SZDouble? GetOperatingFrequencyValue(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the required service factor for the specified motor.
        /// </summary>
        /// <param name="sizerMotor">The motor for which to retrieve the required service factor.</param>
        /// <returns>The required service factor for the specified motor.</returns>
        SZDouble? GetRequiredServiceFactor(SizerMotor sizerMotor);

        /// <summary>
        /// Determines whether the specified SizerMotor is a geared motor.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor to check.</param>
        /// <returns>True if the motor is a geared motor; otherwise, false.</returns>
        bool IsGearedMotor(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the required gear lubricant for the specified sizer motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor for which to retrieve the required gear lubricant.</param>
        /// <returns>The required gear lubricant, or null if not specified.</returns>
        PersistedGearLubricant? GetRequiredGearLubricant(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the output side of the specified <see cref="SizerMotor"/>.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor for which to retrieve the output side.</param>
        /// <returns>The output side of the specified SizerMotor.</returns>
        PersistedOutputSide GetOutputSide(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the mounting position of the specified motor.
        /// </summary>
        /// <param name="sizerMotor">The motor for which to retrieve the mounting position.</param>
        /// <returns>The mounting position of the specified motor.</returns>
        PersistedMountingPositions GetMountingPosition(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the gear box rating of the specified sizer motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor.</param>
        /// <returns>The gear box rating of the sizer motor.</returns>
        PersistedGearBoxRating? GetGearBoxRating(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the gearbox type of the specified <see cref="SizerMotor"/>.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor for which to retrieve the gearbox type.</param>
        /// <returns>The gearbox type of the specified SizerMotor.</returns>
        PersistedGearboxType? GetGearboxType(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the gearbox coupling type of the specified <see cref="SizerMotor"/>.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor for which to retrieve the gearbox coupling type.</param>
        /// <returns>The gearbox coupling type of the specified SizerMotor, or null if not configured.</returns>
        GearboxCoupling? GetGearboxCoupling(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the design according to VDI setting for the specified <see cref="SizerMotor"/>.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor for which to retrieve the VDI design setting.</param>
        /// <returns>A value indicating whether the motor is designed according to VDI standards.</returns>
        bool GetDesignAccordingToVDI(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the sorting criteria for the base type list of the specified <see cref="SizerMotor"/>.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor for which to retrieve the sorting criteria.</param>
        /// <returns>The sorting criteria for the base type list.</returns>
        PersistedSortingCriteria GetBaseTypeListSortingCriteria(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the required energy efficiency setting for the given sizer motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor for which to retrieve the required energy efficiency.</param>
        /// <returns>The required energy efficiency setting for the given sizer motor, or null if not set.</returns>
        PersistedEfficiencyClass? GetRequiredEnergyEfficiency(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the pole speed frequency selection of the current motor.
        /// </summary>
        /// <returns>The pole speed frequency selection of the current motor.</returns>
        PersistedPoleSpeedFrequencySelection? GetPoleSpeedFrequencySelection(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the windings selection for the motor.
        /// </summary>
        /// <returns>The windings selection.</returns>
        PersistedWindingsSelection? GetWindingsSelection(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the temperature class of the motor.
        /// </summary>
        /// <returns>The temperature class of the motor.</returns>
        PersistedTemperatureClass? GetTemperatureClass(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves the required speed range of a motor.
        /// </summary>
        /// <param name="sizerMotor">The motor to retrieve the required speed range from.</param>
        /// <returns>The required speed range of the motor, or null if not available.</returns>
        PersistedSpeedRange? GetRequiredSpeedRange(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the inverter mounting of the specified <see cref="SizerMotor"/>.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor for which to retrieve the inverter mounting.</param>
        /// <returns>The inverter mounting of the specified SizerMotor.</returns>
        PersistedInverterMounting? GetInverterMounting(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the inverter mounting of the product of the specified <see cref="SizerMotor"/>.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor for which to retrieve the inverter mounting.</param>
        /// <returns>The inverter mounting of the specified SizerMotor.</returns>
        PersistedInverterMounting? GetInverterMountingOfProduct(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves the pulse frequency of the specified SizerMotor.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor.</param>
        /// <returns>The pulse frequency of the SizerMotor.</returns>
        PersistedPulseFrequency? GetPulseFrequency(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the daisy chain supply configuration of the specified sizer motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor to retrieve the daisy chain supply configuration from.</param>
        /// <returns>The daisy chain supply configuration of the sizer motor.</returns>
        PersistedDaisyChain? GetDaisyChainSupply(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the optimized for setting of the specified motor.
        /// </summary>
        /// <param name="sizerMotor">The motor to retrieve the optimized for setting from.</param>
        /// <returns>The optimized for setting of the specified motor.</returns>
        PersistedOptimizedFor? GetOptimizedFor(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves the connection type of a motor.
        /// </summary>
        /// <param name="sizerMotor">The motor to retrieve the connection type from.</param>
        /// <returns>The connection type of the motor, if available; otherwise, null.</returns>
        PersistedConnection? GetConnectionType(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves the motor solution of a sizer motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor to retrieve the motor solution from.</param>
        /// <returns>The motor solution of the sizer motor.</returns>
        MotorSolution GetMotorSolution(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the load factors for the simple selection of the specified SizerMotor.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor instance.</param>
        /// <returns>The PersistedSimpleLoadFactors object representing the load factors for the simple selection.</returns>
        PersistedSimpleLoadFactors GetLoadFactorsForSimpleSelection(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves the value indicating whether the overload needs to be changeable for the given sizerMotor.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor object.</param>
        /// <returns>True if the overload needs to be changeable; otherwise, false.</returns>
        bool? GetOverloadChangeable(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves the inertia ratio limit of a motor.
        /// </summary>
        /// <param name="sizerMotor">The motor to retrieve the inertia ratio limit from.</param>
        /// <returns>The inertia ratio limit of the motor.</returns>
        SZDouble? GetInertiaRatioLimit(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the assumed motor cable length.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor.</param>
        /// <returns>The assumed motor cable length.</returns>
        SZDouble GetAssumedMotorCableLength(SizerMotor sizerMotor);

        /// <summary>
        /// Determines whether only the optimal gear ratio is considered in the gear unit preselection.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor.</param>
        /// <returns>True if only the optimal gear ratio is considered, otherwise false.</returns>
        bool? GetOptimalGearRatioOnly(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves the inertia classes of a motor.
        /// </summary>
        /// <param name="sizerMotor">The motor to retrieve the inertia classes from.</param>
        /// <returns>The inertia classes of the motor.</returns>
        IReadOnlyList<PersistedInertiaClass> GetInertiaClasses(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the list of persisted rated speeds for a given SizerMotor instance.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor instance.</param>
        /// <returns>A read-only list of PersistedRatedSpeed objects.</returns>
        IReadOnlyList<PersistedRatedSpeed> GetRatedSpeeds(SizerMotor sizerMotor);

        /// <summary>
        /// Retrieves the cooling methods for a given sizer motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor.</param>
        /// <returns>A read-only list of cooling methods.</returns>
        IReadOnlyList<PersistedCoolingMethod> GetCoolingMethods(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the name of the device associated with the specified sizer motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor to retrieve the device name from.</param>
        /// <returns>The name of the device.</returns>
        string GetDeviceName(SizerMotor sizerMotor);

        /// <summary>
        /// Determines whether the custom braking resistor is selected in the drive system of the specified motor.
        /// </summary>
        /// <param name="sizerMotor">The motor to check.</param>
        /// <returns><c>true</c> if the custom braking resistor is selected in the drive system; otherwise, <c>false</c>.</returns>
        bool IsDriveSystemCustomBrakingResistorSelected(SizerMotor sizerMotor);

        /// <summary>
        /// Gets whether a brake is required (BR attribute).
        /// </summary>
        /// <param name="sizerMotor">The sizer motor.</param>
        /// <returns>True if a brake is required; false if not required; null if no selection has been made.</returns>
        bool? GetIsBrakeRequired(SizerMotor sizerMotor);

        /// <summary>
        /// Gets whether the dynamic brake check is selected (DC attribute).
        /// </summary>
        /// <param name="sizerMotor">The sizer motor.</param>
        /// <returns>True if dynamic brake check is selected; false if not selected; null if no selection has been made.</returns>
        bool? GetDynamicBrakeCheckSelected(SizerMotor sizerMotor);
    }
}
