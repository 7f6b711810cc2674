/*
 * Gathers the validation results of a frequency converter dimensioning into one object. It extends
 * the shared DimensioningStatus with mains, constraint, braking resistor, energy dissipation and
 * derating-factor results. Each Ok_ property reads a sub-status object or a base-class member, and
 * Ok_Applicability passes twelve of these results to SumStateCalculator.GetSumState to get the
 * overall state. During serialization the base class and all sub-status objects write named
 * entries into one SerializationInfo and later read back their own, so their member names must not
 * collide. Equality, hashing and cloning cover the same members, and the static IsCalculable gives
 * a pre-check from only three inputs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Validation;

namespace Shared.Converter.DomainModel.FrequencyConverter
{
    /// <summary>
    /// Validation result status for FrequencyConverter dimensioning
    /// </summary>
    [Serializable]
    public class FreqConvDimensioningStatus : DimensioningStatus, ICloneable<FreqConvDimensioningStatus>
    {
        /// <summary>
        /// Must be non-null before Ok_Mains or Ok_Applicability is read, since both reach into it
        /// without a null check; the same holds for Constraints, BrakingResistor and
        /// EnergyDissipation.
        /// </summary>
        public FreqConvDimensioningStatusMains Mains { get; }
        public FreqConvDimensioningStatusConstraints Constraints { get; }
        public FreqConvDimensioningStatusBrakingResistor BrakingResistor { get; }
        public FreqConvDimensioningStatusEnergyDissipation EnergyDissipation { get; }
        /// <summary>
        /// Stored, serialized, compared and cloned like the other results, but not one of the
        /// inputs of Ok_Applicability, so it has no effect on the overall state.
        /// </summary>
        public ValidationResult DeratingFactorStatus { get; }

        /// <summary>
        /// Calculate the result state of the whole validation
        /// </summary>
        public override ValidationResult Ok_Applicability =>
            SumStateCalculator.GetSumState(new List<ValidationResult>
            {
                // Environmental conditions
                Ok_Environment,
                // Mains
                Ok_Mains,
                // Constraints
                Ok_Constraints,
                // Motor load
                Ok_Load,
                // Pulse frequency
                Ok_PulseFrequency,
                // Portfolio settings
                Ok_PortfolioSettings,
                // Products available in the database
                Ok_ProductAvailableInDatabase,
                // Braking resistor
                Ok_BrakingResistor,
                // Energy dissipation
                Ok_EnergyDissipation,
                // VPMs dimensioning status
                DimensioningStatusVpm.SumState,
                // Reluctance support
                Ok_ReluctanceSupport,
                // Installation
                Ok_Installation
            });

        /// <summary>
        /// Environment, like Load, PulseFrequency and PortfolioSettings, is a base-class member and
        /// is dereferenced here without a null check.
        /// </summary>
        public ValidationResult Ok_Environment => Environment.SumState;

        /// <summary>
        /// Delegates to the mains sub-status, which combines its phases, minimum voltage, maximum
        /// voltage and frequency results.
        /// </summary>
        public ValidationResult Ok_Mains => Mains.Ok_Applicability;

        /// <summary>
        /// Combines both constraint results, while IsCalculable uses only Ok_Mode.
        /// </summary>
        public ValidationResult Ok_Constraints =>
            SumStateCalculator.GetSumState(new List<ValidationResult>
            {
                Constraints.Ok_Mode,
                Constraints.Ok_Motor
            });

        /// <summary>
        /// Combines the minimum, maximum and catalog-data pulse frequency checks held by the base
        /// class's PulseFrequency status.
        /// </summary>
        public ValidationResult Ok_PulseFrequency =>
            SumStateCalculator.GetSumState(new List<ValidationResult>
            {
                PulseFrequency.Ok_Converter_MinPulseFrequency,
                PulseFrequency.Ok_Converter_MaxPulseFrequency,
                PulseFrequency.Ok_Converter_PulseFrequencyCatalogData
            });

        /// <summary>
        /// Combines the maximum braking power, mean braking power and utilization results of the
        /// braking resistor sub-status.
        /// </summary>
        public ValidationResult Ok_BrakingResistor =>
            SumStateCalculator.GetSumState(new List<ValidationResult>
            {
                BrakingResistor.Ok_MaxBrakingPower,
                BrakingResistor.Ok_MeanBrakingPower,
                BrakingResistor.Ok_Utilization
            });

        // Aggregated status
        public ValidationResult Ok_PortfolioSettings => PortfolioSettings.SumState;
        /// <summary>
        /// Passes through the single field held by the energy dissipation sub-status.
        /// </summary>
        public ValidationResult Ok_EnergyDissipation => EnergyDissipation.Ok_EnergyDissipation;

        /// <summary>
        /// Sets every sub-status owned by this class to its parameterless default, in which each
        /// result is Ok. DeratingFactorStatus is not assigned and keeps its type's default value,
        /// and the base members come from the implicit base parameterless constructor.
        /// </summary>
        public FreqConvDimensioningStatus()
        {
            Mains = new FreqConvDimensioningStatusMains();
            Constraints = new FreqConvDimensioningStatusConstraints();
            BrakingResistor = new FreqConvDimensioningStatusBrakingResistor();
            EnergyDissipation = new FreqConvDimensioningStatusEnergyDissipation();
        }

        /// <summary>
        /// Keeps the given sub-status objects by reference, with no copies or null checks. The
        /// base-class arguments are forwarded in a different order than they are listed here, which
        /// is why Clone calls this with named arguments.
        /// </summary>
        public FreqConvDimensioningStatus(
            DimensioningStatusEnvironment statusEnvironment,
            FreqConvDimensioningStatusMains statusMains,
            FreqConvDimensioningStatusConstraints statusConstraints,
            DimensioningStatusLoad statusLoad,
            DimensioningStatusPulseFrequency statusPulseFrequency,
            DimensioningStatusPortfolioSettings statusPortfolioSettings,
            FreqConvDimensioningStatusBrakingResistor statusBrakingResistor,
            ValidationResult okProductAvailableInDatabase,
            FreqConvDimensioningStatusEnergyDissipation statusEnergyDissipation,
            ValidationResult deratingFactorStatus,
            DimensioningStatusVpm dimensioningStatusVpm,
            ValidationResult okReluctanceSupport,
            ValidationResult okInstallation) : base(statusLoad,
            okProductAvailableInDatabase,
            statusPulseFrequency,
            statusPortfolioSettings,
            statusEnvironment,
            dimensioningStatusVpm,
            okReluctanceSupport,
            okInstallation)
        {
            Mains = statusMains;
            Constraints = statusConstraints;
            BrakingResistor = statusBrakingResistor;
            EnergyDissipation = statusEnergyDissipation;

            DeratingFactorStatus = deratingFactorStatus;
        }

        /// <summary>
        /// Rebuilds each sub-status from the same SerializationInfo the base class reads; each
        /// sub-status constructor scans all entries and takes only those with its own member names.
        /// </summary>
        public FreqConvDimensioningStatus(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Mains = new FreqConvDimensioningStatusMains(info, context);
            Constraints = new FreqConvDimensioningStatusConstraints(info, context);
            BrakingResistor = new FreqConvDimensioningStatusBrakingResistor(info, context);
            EnergyDissipation = new FreqConvDimensioningStatusEnergyDissipation(info, context);
            // Reads the key under which GetObjectData stores this value.
            DeratingFactorStatus = StateSerializer.Deserialize(info, context, nameof(DeratingFactorStatus));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new System.ArgumentNullException(nameof(info), "serialization info is null");
            }
            // Base and sub-status entries all go into one flat SerializationInfo, and AddValue
            // throws on a duplicate name, so a new member must not reuse a name another part
            // already writes.
            base.GetObjectData(info, context);
            Mains.GetObjectData(info, context);
            Constraints.GetObjectData(info, context);
            BrakingResistor.GetObjectData(info, context);
            EnergyDissipation.GetObjectData(info, context);
            info.AddValue(nameof(DeratingFactorStatus), DeratingFactorStatus, DeratingFactorStatus.GetType());
        }

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            if (ReferenceEquals(this, obj)) { return true; }
            if (obj is not FreqConvDimensioningStatus other) { return false; }

            // Compares the base members first, then each sub-status by value through ObjectsEqual,
            // then the derating result; the && chain stops at the first difference.
            return base.Equals(other)
                   && Mains.ObjectsEqual(other.Mains)
                   && Constraints.ObjectsEqual(other.Constraints)
                   && BrakingResistor.ObjectsEqual(other.BrakingResistor)
                   && EnergyDissipation.ObjectsEqual(other.EnergyDissipation)
                   && DeratingFactorStatus == other.DeratingFactorStatus;
        }

        public override int GetHashCode()
        {
            // Adds the sub-status objects themselves; Mains, Constraints and EnergyDissipation
            // hash the same values their Equals compares, which keeps the combined hash consistent
            // with Equals.
            System.HashCode hash = new();
            hash.Add(base.GetHashCode());
            hash.Add(Mains);
            hash.Add(Constraints);
            hash.Add(BrakingResistor);
            hash.Add(EnergyDissipation);
            hash.Add(DeratingFactorStatus);

            return hash.ToHashCode();
        }

        /// <summary>
        /// Copies each sub-status with ?. so that a null sub-status stays null in the copy; plain
        /// ValidationResult members are passed through unchanged.
        /// </summary>
        public FreqConvDimensioningStatus Clone() =>
            new(
                statusEnvironment: Environment?.Clone(),
                statusMains: Mains?.Clone(),
                statusConstraints: Constraints?.Clone(),
                statusLoad: Load?.Clone(),
                statusPulseFrequency: PulseFrequency?.Clone(),
                statusPortfolioSettings: PortfolioSettings?.Clone(),
                statusBrakingResistor: BrakingResistor?.Clone(),
                okProductAvailableInDatabase: Ok_ProductAvailableInDatabase,
                statusEnergyDissipation: EnergyDissipation?.Clone(),
                deratingFactorStatus: DeratingFactorStatus,
                dimensioningStatusVpm: DimensioningStatusVpm?.Clone(),
                okReluctanceSupport: Ok_ReluctanceSupport,
                okInstallation: Ok_Installation);

        /// <summary>
        /// Decides from environment, mains and constraint-mode results alone whether dimensioning
        /// can proceed, with each null argument counted as ValidationResult.Unknown. The combined
        /// state is then judged by IsResultStateSuitable, and Ok_Motor is not consulted.
        /// </summary>
        public static bool IsCalculable(
            DimensioningStatusEnvironment statusEnvironment,
            FreqConvDimensioningStatusMains statusMains,
            FreqConvDimensioningStatusConstraints statusConstraints)
        {
            return new List<ValidationResult>
                   {
                       statusEnvironment?.SumState ?? ValidationResult.Unknown,
                       statusMains?.Ok_Applicability ?? ValidationResult.Unknown,
                       statusConstraints?.Ok_Mode ?? ValidationResult.Unknown
                   }.GetSumState()
                .IsResultStateSuitable();
        }
    }
}
