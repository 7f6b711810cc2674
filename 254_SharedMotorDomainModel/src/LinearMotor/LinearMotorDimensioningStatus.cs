/*
 * Collects the validation results of a linear motor dimensioning run: five grouped status objects
 * (environment, mains, constraints, load motor, portfolio settings), a dimensioning-specification
 * status, and three standalone results. Each group reports its own SumState, and Ok_Applicability,
 * SumState and Ok_Calculatable fold chosen results into one through GetSumState. An instance is
 * built field by field, filled with one result everywhere, or rebuilt from SerializationInfo.
 * GetObjectData writes the parts in the same order the serialization constructor reads them. Clone
 * rebuilds each group from its individual results and uses ValidationResult.Ok where a group is
 * null.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Shared.Motor.DomainModel.LinearMotor
{
    /// <summary>
    /// Serialization goes through ISerializable: GetObjectData writes the entries and the
    /// SerializationInfo constructor reads them back.
    /// </summary>
    [Serializable]
    public class LinearMotorDimensioningStatus : EqualityComparerBase<LinearMotorDimensioningStatus>, ISerializable
    {
        /// <summary>
        /// The first constructor stores whatever group objects it receives. Clone and GetHashCode
        /// accept null groups through ?. and ??.
        /// </summary>
        public MotorOrGearboxDimensioningStatusEnvironment Environment { get; }
        public MotorDimensioningStatusMains Mains { get; }
        public MotorDimensioningStatusConstraints Constraints { get; }
        public MotorDimensioningStatusLoadMotor LoadMotor { get; }
        public MotorDimensioningStatusPortfolioSettings PortfolioSettings { get; }
        public LinearMotorStatusDimSpecs DimensioningSpecs { get; }

        /// <summary>
        /// These three results sit outside any group and are serialized under their own property
        /// names.
        /// </summary>
        public ValidationResult OkProductAvailableInDatabase { get; }
        public ValidationResult OkOperatingConditions { get; }
        public ValidationResult OkSelectedFreqConv { get; }

        public LinearMotorDimensioningStatus(
            MotorOrGearboxDimensioningStatusEnvironment statusEnvironment,
            MotorDimensioningStatusMains statusMains,
            MotorDimensioningStatusConstraints statusConstraints,
            MotorDimensioningStatusLoadMotor statusLoadMotor,
            MotorDimensioningStatusPortfolioSettings statusPortfolioSettings,
            LinearMotorStatusDimSpecs statusDimensioningSpecs,
            ValidationResult okProductAvailableInDatabase,
            ValidationResult okOperatingConditions,
            ValidationResult okSelectedFreqConv)
        {
            Environment = statusEnvironment;
            Mains = statusMains;
            Constraints = statusConstraints;
            LoadMotor = statusLoadMotor;
            PortfolioSettings = statusPortfolioSettings;
            DimensioningSpecs = statusDimensioningSpecs;

            OkProductAvailableInDatabase = okProductAvailableInDatabase;
            OkOperatingConditions = okOperatingConditions;
            OkSelectedFreqConv = okSelectedFreqConv;
        }

        /// <summary>
        /// Every group and all three standalone results get the same value. For example, passing an
        /// error result makes SumState, Ok_Applicability and Ok_Calculatable all fold only that
        /// result.
        /// </summary>
        public LinearMotorDimensioningStatus(ValidationResult validationResult)
        {
            Environment = new(validationResult);
            Mains = new(validationResult);
            Constraints = new(validationResult);
            LoadMotor = new(validationResult);
            PortfolioSettings = new(validationResult);
            DimensioningSpecs = new(validationResult);

            OkProductAvailableInDatabase = validationResult;
            OkOperatingConditions = validationResult;
            OkSelectedFreqConv = validationResult;
        }

        /// <summary>
        /// All groups read from the same flat SerializationInfo, and each picks out its own entries
        /// by name. Entry names must therefore be distinct across groups, because GetObjectData
        /// adds them all to one info and AddValue throws on a repeated name.
        /// </summary>
        public LinearMotorDimensioningStatus(SerializationInfo info, StreamingContext context)
        {
            Environment = new(info, context);
            Mains = new(info, context);
            Constraints = new(info, context);
            LoadMotor = new(info, context);
            PortfolioSettings = new(info, context);

            // The key passed here must match the nameof key used for the same property in
            // GetObjectData.
            OkProductAvailableInDatabase = StateSerializer.Deserialize(info, context, nameof(OkProductAvailableInDatabase));
            OkOperatingConditions = StateSerializer.Deserialize(info, context, nameof(OkOperatingConditions));
            OkSelectedFreqConv = StateSerializer.Deserialize(info, context, nameof(OkSelectedFreqConv));

            DimensioningSpecs = new(info, context);
        }

        /// <summary>
        /// Produces fresh group objects rebuilt from their individual results, while the three
        /// standalone results are passed through as they are.
        /// </summary>
        public LinearMotorDimensioningStatus Clone()
        {
            return new(
                MakeMotorDimensioningStatusEnvironment(),
                MakeMotorDimensioningStatusMains(),
                MakeMotorDimensioningStatusConstraints(),
                MakeMotorDimensioningStatusLoadMotor(),
                MakeMotorDimensioningStatusPortfolioSettings(),
                MakeMotorDimensioningStatusDimensioningSpecs(),
                OkProductAvailableInDatabase,
                OkOperatingConditions,
                OkSelectedFreqConv);
        }

        /// <summary>
        /// If the group is null, each of its results becomes ValidationResult.Ok, so a clone never
        /// holds a null group. The other Make helpers below follow the same pattern.
        /// </summary>
        private MotorOrGearboxDimensioningStatusEnvironment MakeMotorDimensioningStatusEnvironment()
        {
            return new MotorOrGearboxDimensioningStatusEnvironment(
                Environment?.Ok_Altitude ?? ValidationResult.Ok,
                Environment?.Ok_AmbientTemperature ?? ValidationResult.Ok);
        }

        private MotorDimensioningStatusMains MakeMotorDimensioningStatusMains()
        {
            return new MotorDimensioningStatusMains(Mains?.Ok_Voltage_Min ?? ValidationResult.Ok,
                                                    Mains?.Ok_Voltage_Max ?? ValidationResult.Ok,
                                                    Mains?.Ok_Voltage_DC_Link ?? ValidationResult.Ok);
        }

        private MotorDimensioningStatusConstraints MakeMotorDimensioningStatusConstraints()
        {
            return new MotorDimensioningStatusConstraints(Constraints?.Ok_DriveSystem ?? ValidationResult.Ok);
        }

        private MotorDimensioningStatusLoadMotor MakeMotorDimensioningStatusLoadMotor()
        {
            return new MotorDimensioningStatusLoadMotor(LoadMotor?.Ok_Mot_thermal_Utilization ?? ValidationResult.Ok,
                                                        LoadMotor?.Ok_Mot_WorkLoad_Max_Mechanic ?? ValidationResult.Ok,
                                                        LoadMotor?.Ok_Mot_WorkLoad_Max_Utilization ?? ValidationResult.Ok,
                                                        LoadMotor?.Ok_Mot_WorkSpeed_Max ?? ValidationResult.Ok,
                                                        LoadMotor?.Ok_Mot_Mass_Inertia_Ratio ?? ValidationResult.Ok,
                                                        LoadMotor?.Ok_Mot_Static_WorkLoad_Thermal ?? ValidationResult.Ok,
                                                        LoadMotor?.Ok_Mot_Speed_Utilization ?? ValidationResult.Ok,
                                                        LoadMotor?.Ok_Mot_Overload_Utilization ?? ValidationResult.Ok);
        }

        private MotorDimensioningStatusPortfolioSettings MakeMotorDimensioningStatusPortfolioSettings()
        {
            return new MotorDimensioningStatusPortfolioSettings(
                PortfolioSettings?.OkExplosionProtection ?? ValidationResult.Ok,
                PortfolioSettings?.OkGearboxCategory ?? ValidationResult.Ok,
                PortfolioSettings?.OkSelectedSolutions ?? ValidationResult.Ok,
                PortfolioSettings?.OkProductCertificates ?? ValidationResult.Ok,
                PortfolioSettings?.OkServiceFactorSimogearAtex1And21 ?? ValidationResult.Ok,
                PortfolioSettings?.OkMotorEncoder4Safety ?? ValidationResult.Ok);
        }

        private LinearMotorStatusDimSpecs MakeMotorDimensioningStatusDimensioningSpecs()
        {
            return new LinearMotorStatusDimSpecs(
                DimensioningSpecs?.Ok_CoolingMethod ?? ValidationResult.Ok,
                DimensioningSpecs?.Ok_TraversingDistance ?? ValidationResult.Ok,
                DimensioningSpecs?.Ok_PrecisionCooler ?? ValidationResult.Ok,
                DimensioningSpecs?.Ok_SecondaryConfig ?? ValidationResult.Ok,
                DimensioningSpecs?.Ok_AirGap ?? ValidationResult.Ok);
        }

        /// <summary>
        /// Folds the same eight results as SumState plus OkProductAvailableInDatabase. The two
        /// properties differ only in whether product availability is counted.
        /// </summary>
        public ValidationResult Ok_Applicability =>
            new List<ValidationResult> { Ok_Environment,
                                         Ok_Mains,
                                         Ok_Constraints,
                                         Ok_LoadMotor,
                                         Ok_PortfolioSettings,
                                         OkProductAvailableInDatabase,
                                         Ok_DimensioningSpecs,
                                         OkOperatingConditions,
                                         OkSelectedFreqConv }.GetSumState();

        /// <summary>
        /// Counts only altitude, ambient temperature and the mains sum state. Constraints, load,
        /// portfolio and specifications do not affect it, which matches the sum built in
        /// IsCalculatable.
        /// </summary>
        public ValidationResult Ok_Calculatable =>
            new List<ValidationResult> { Environment.Ok_Altitude,
                                         Environment.Ok_AmbientTemperature,
                                         Ok_Mains}.GetSumState();
        /// <summary>
        /// Each group property is recomputed from the group's own SumState on every access; nothing
        /// is cached.
        /// </summary>
        public ValidationResult Ok_Environment => Environment.SumState;
        public ValidationResult Ok_Mains => Mains.SumState;
        public ValidationResult Ok_Constraints => Constraints.SumState;
        public ValidationResult Ok_LoadMotor => LoadMotor.SumState;
        public ValidationResult Ok_PortfolioSettings => PortfolioSettings.SumState;
        public ValidationResult Ok_DimensioningSpecs => DimensioningSpecs.SumState;

        /// <summary>
        /// Leaves out OkProductAvailableInDatabase; use Ok_Applicability when product availability
        /// must also count.
        /// </summary>
        public ValidationResult SumState =>
            new List<ValidationResult> { Ok_Environment, Ok_Mains, Ok_Constraints, Ok_LoadMotor, Ok_PortfolioSettings, Ok_DimensioningSpecs, OkOperatingConditions, OkSelectedFreqConv }.GetSumState();

        /// <summary>
        /// Checks info before anything is written, so a null info leaves nothing half-written.
        /// Groups write their own entries first, then the three standalone results, then the
        /// specification status. This is the same order the serialization constructor reads them
        /// in.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info is null)
            {
                throw new ArgumentNullException(nameof(info), "serialization info is null");
            }

            Environment.GetObjectData(info, context);
            Mains.GetObjectData(info, context);
            Constraints.GetObjectData(info, context);
            LoadMotor.GetObjectData(info, context);
            PortfolioSettings.GetObjectData(info, context);

            // Each value is added with its runtime type, which the reading side passes back when
            // it looks the value up.
            info.AddValue(nameof(OkProductAvailableInDatabase), OkProductAvailableInDatabase, OkProductAvailableInDatabase.GetType());
            info.AddValue(nameof(OkOperatingConditions), OkOperatingConditions, OkOperatingConditions.GetType());
            info.AddValue(nameof(OkSelectedFreqConv), OkSelectedFreqConv, OkSelectedFreqConv.GetType());

            DimensioningSpecs.GetObjectData(info, context);
        }

        /// <summary>
        /// Compares the members in the same order as serialization and stops at the first
        /// difference.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (obj is not LinearMotorDimensioningStatus other)
            {
                return false;
            }

            // EqualityComparer.Default treats two null groups as equal and a single null group as
            // unequal before calling the group's Equals.
            if (!EqualityComparer<MotorOrGearboxDimensioningStatusEnvironment>.Default.Equals(Environment, other.Environment))
            {
                return false;
            }

            if (!EqualityComparer<MotorDimensioningStatusMains>.Default.Equals(Mains, other.Mains))
            {
                return false;
            }

            if (!EqualityComparer<MotorDimensioningStatusConstraints>.Default.Equals(Constraints, other.Constraints))
            {
                return false;
            }

            if (!EqualityComparer<MotorDimensioningStatusLoadMotor>.Default.Equals(LoadMotor, other.LoadMotor))
            {
                return false;
            }

            if (!EqualityComparer<MotorDimensioningStatusPortfolioSettings>.Default.Equals(PortfolioSettings, other.PortfolioSettings))
            {
                return false;
            }

            // The standalone results are compared with their own Equals.
            if (!OkProductAvailableInDatabase.Equals(other.OkProductAvailableInDatabase))
            {
                return false;
            }

            if (!OkOperatingConditions.Equals(other.OkOperatingConditions))
            {
                return false;
            }

            if (!OkSelectedFreqConv.Equals(other.OkSelectedFreqConv))
            {
                return false;
            }

            if (!EqualityComparer<LinearMotorStatusDimSpecs>.Default.Equals(DimensioningSpecs, other.DimensioningSpecs))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sums the parts, counting a null group as 0 and weighting each standalone result by 10.
        /// The addition wraps on overflow in the default unchecked context, and the result is still
        /// consistent for equal objects because it covers the same members Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            return (Environment?.GetHashCode() ?? 0) +
                    (Mains?.GetHashCode() ?? 0) +
                    (Constraints?.GetHashCode() ?? 0) +
                    (LoadMotor?.GetHashCode() ?? 0) +
                    (PortfolioSettings?.GetHashCode() ?? 0) +
                    (OkProductAvailableInDatabase.GetHashCode() * 10) +
                    (DimensioningSpecs?.GetHashCode() ?? 0) +
                    (OkOperatingConditions.GetHashCode() * 10) +
                    (OkSelectedFreqConv.GetHashCode() * 10);
        }

        /// <summary>
        /// Returns false as soon as any of the three inputs is null. statusConstraints is only
        /// checked for null and does not take part in the sum.
        /// </summary>
        public static bool IsCalculatable(
            MotorOrGearboxDimensioningStatusEnvironment statusEnvironment,
            MotorDimensioningStatusMains statusMains,
            MotorDimensioningStatusConstraints statusConstraints)
        {

            if (statusEnvironment is null)
            {
                return false;
            }
            if (statusMains is null)
            {
                return false;
            }
            if (statusConstraints is null)
            {
                return false;
            }
            // For example, altitude Ok, ambient temperature Ok and a mains sum that fails
            // IsResultStateSuitable give false.
            ValidationResult validationResult = new List<ValidationResult> { statusEnvironment.Ok_Altitude, statusEnvironment.Ok_AmbientTemperature, statusMains.SumState }.GetSumState();
            return validationResult.IsResultStateSuitable();
        }
    }
}
