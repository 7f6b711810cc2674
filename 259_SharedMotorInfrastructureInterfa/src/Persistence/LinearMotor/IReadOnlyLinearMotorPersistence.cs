namespace Shared.Motor.Infrastructure.Interfaces.Persistence.LinearMotor
{
    using Shared.Common.DomainModel.Commons.Enums;
    using Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels;
    using Shared.Motor.Infrastructure.Interfaces.Persistence.LinearMotor.DataModels;
    using Siemens.Sizer.Significance;

    /// <summary>
    /// Read side of the linear motor settings stored on a SizerMotor. It returns raw persisted
    /// primitives and enums, and adapters turn them into domain values. Nullable results such as
    /// the cooling method, the maximum traversing distance, the air gap and the secondary section
    /// configuration can come back empty when nothing is stored. The boolean flags always return a
    /// value. GetDimensioningSpecifications returns a grouped structure whose internal state may be
    /// invalid, so callers should check it before they use it.
    /// </summary>
    public interface IReadOnlyLinearMotorPersistence
    {
        /// <summary>
        /// Returns the raw order number of the Selected Base Type of the given SizerMotor.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor for which to retrieve the order number.</param>
        /// <returns>The Raw order number of the Selected Base Type associated with the given SizerMotor.</returns>
        string GetSelectedBaseTypeOrderNumberRaw(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the cooling method of the specified motor.
        /// </summary>
        /// <param name="sizerMotor">The motor for which to retrieve the cooling method.</param>
        /// <returns>The cooling method of the specified motor.</returns>
        PersistedCoolingMethodLinear? GetCoolingMethod(SizerMotor sizerMotor);

        /// <summary>
        /// Determines whether a precision cooler is needed for the specified motor.
        /// </summary>
        /// <param name="sizerMotor">The motor.</param>
        /// <returns><c>true</c> if a precision cooler is needed; otherwise, <c>false</c>.</returns>
        bool GetPrecisionCoolerNeeded(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the maximum traversing distance for the linear motor.
        /// </summary>
        SZDouble? GetMaxTraversingDistance(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the secondary section configuration that was selected during SelectPrimaryCooling.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor whose secondary section configuration should be retrieved.</param>
        /// <returns>The secondary section configuration, or null if not set.</returns>
        PersistedSecondarySectionConfig? GetSecondarySectionConfiguration(SizerMotor sizerMotor);

        /// <summary>
        /// Gets whether heat sink profiles are needed.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor whose heat sink profiles status should be checked.</param>
        /// <returns>True if heat sink profiles are needed, otherwise false.</returns>
        bool GetHeatSinkProfilesNeeded(SizerMotor sizerMotor);

        /// <summary>
        /// Gets the air gap for the linear motor.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor whose air gap should be retrieved.</param>
        /// <returns>The air gap, or null if not set.</returns>
        SZDouble? GetAirGap(SizerMotor sizerMotor);

        /// <summary>
        /// Grouping of dimensioning specification attributes.
        /// </summary>
        /// <param name="sizerMotor">SizerMotor</param>
        /// <returns>Persisted data structure, can have invalid internal state</returns>
        PersistedLinearDimSpecs GetDimensioningSpecifications(SizerMotor sizerMotor);
    }
}
