namespace Shared.Motor.Infrastructure.Interfaces.Persistence.LinearMotor
{
    using Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels;
    using Shared.Motor.Infrastructure.Interfaces.Persistence.LinearMotor.DataModels;
    using Siemens.Sizer.Significance;

    /// <summary>
    /// Write side of the linear motor settings. SetCoolingMethod stores the cooling method, the
    /// precision cooler flag and the air gap in one call. SetPrecisionCoolerNeeded and SetAirGap
    /// can also change the last two on their own, so whichever call runs last decides the stored
    /// value. SetDefaultSettings takes a plain double for the traversing distance, while
    /// SetMaxTraversingDistance takes an SZDouble. The traversing distance and the air gap each
    /// have both a nullable setter and a Delete method. The secondary section configuration has
    /// only a setter, so it cannot be cleared through this interface.
    /// </summary>
    public interface ILinearMotorPersistence : IReadOnlyLinearMotorPersistence
    {
        /// <summary>
        /// Sets default settings for the LinearSelectPrimaryCooling use case.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor whose default settings should be set.</param>
        /// <param name="maxTraversingDistance">The maximum traversing distance.</param>
        void SetDefaultSettings(SizerMotor sizerMotor, double? maxTraversingDistance);

        /// <summary>
        /// Sets the sorting criteria for the base type list of the specified <see cref="SizerMotor"/>.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor for which to set the sorting criteria.</param>
        /// <param name="sortingCriteria">The sorting criteria to set.</param>
        void SetBaseTypeListSortingCriteria(
            SizerMotor sizerMotor,
            PersistedSortingCriteria sortingCriteria
        );

         /// <summary>
        /// Sets the cooling method and precision cooler requirements for the specified sizer motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor to update.</param>
        /// <param name="coolingMethod">The cooling method to set.</param>
        /// <param name="precisionCoolerNeeded">Whether a precision cooler is needed.</param>
        /// <param name="airGap">The air gap to set.</param>
        void SetCoolingMethod(SizerMotor sizerMotor, PersistedCoolingMethodLinear coolingMethod, bool precisionCoolerNeeded, double airGap);

        /// <summary>
        /// Sets whether a precision cooler is needed for the specified sizer motor.
        /// </summary>
        /// <param name="sizerMotor">The sizer motor to update.</param>
        /// <param name="precisionCoolerNeeded">Whether a precision cooler is needed.</param>
        void SetPrecisionCoolerNeeded(SizerMotor sizerMotor, bool precisionCoolerNeeded);

        /// <summary>
        /// Sets the maximum traversing distance for the linear motor.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor whose maximum traversing distance should be set.</param>
        /// <param name="maxTraversingDistance">The maximum traversing distance to set.</param>
        void SetMaxTraversingDistance(SizerMotor sizerMotor, SZDouble? maxTraversingDistance);

        /// <summary>
        /// Deletes the maximum traversing distance for the linear motor.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor whose maximum traversing distance should be deleted.</param>
        void DeleteMaxTraversingDistance(SizerMotor sizerMotor);

        /// <summary>
        /// Sets the secondary section configuration that was selected during SelectPrimaryCooling.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor for which to set the secondary section configuration.</param>
        /// <param name="secondarySectionConfiguration">The secondary section configuration to set.</param>
        void SetSecondarySectionConfiguration(SizerMotor sizerMotor, PersistedSecondarySectionConfig secondarySectionConfiguration);

        /// <summary>
        /// Sets whether heat sink profiles are needed.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor for which to set the heat sink profiles status.</param>
        /// <param name="heatSinkProfilesNeeded">True if heat sink profiles are needed, otherwise false.</param>
        void SetHeatSinkProfilesNeeded(SizerMotor sizerMotor, bool heatSinkProfilesNeeded);

        /// <summary>
        /// Sets the air gap for the linear motor.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor for which to set the air gap.</param>
        /// <param name="airGap">The air gap to set.</param>
        void SetAirGap(SizerMotor sizerMotor, SZDouble? airGap);

        /// <summary>
        /// Deletes the air gap for the linear motor.
        /// </summary>
        /// <param name="sizerMotor">The SizerMotor for which to delete the air gap.</param>
        void DeleteAirGap(SizerMotor sizerMotor);

    }
}
