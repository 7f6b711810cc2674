/*
 * Bundles what is known about sizing one mechanical brake: the numeric check result, the pass/fail
 * status, the catalog data and the check limits. It can be built from four ready-made parts, or
 * from a MechanicalBrakeCalculationResult that supplies both the result and the limits while the
 * caller provides the status and catalog data. Cloning, equality and hashing each defer to the
 * four parts.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Shared.Common.DomainModel;

namespace Shared.Motor.DomainModel.MechanicalBrake
{
    public class MechanicalBrakeDimensioningData : ICloneable<MechanicalBrakeDimensioningData>, IEquatable<MechanicalBrakeDimensioningData>
    {
        public MechanicalBrakeCheckResult MechanicalBrakeCheckResult { get; }

        public MechanicalBrakeCheckStatus MechanicalBrakeCheckStatus { get; }

        public MechanicalBrakeCatalogData MechanicalBrakeCatalogData { get; }

        public MechanicalBrakeCheckLimits MechanicalBrakeCheckLimits { get; }

        public MechanicalBrakeDimensioningData(
            MechanicalBrakeCheckResult mechanicalBrakeCheckResult,
            MechanicalBrakeCheckStatus mechanicalBrakeCheckStatus,
            MechanicalBrakeCatalogData mechanicalBrakeCatalogData,
            MechanicalBrakeCheckLimits mechanicalBrakeCheckLimits)
        {
            MechanicalBrakeCheckResult = mechanicalBrakeCheckResult;
            MechanicalBrakeCheckStatus = mechanicalBrakeCheckStatus;
            MechanicalBrakeCatalogData = mechanicalBrakeCatalogData;
            MechanicalBrakeCheckLimits = mechanicalBrakeCheckLimits;
        }

        /// <summary>
        /// Both derived parts are built from the same calculationResult, so they describe one
        /// calculation. The result constructor turns a null calculationResult into zero values.
        /// </summary>
        public MechanicalBrakeDimensioningData(MechanicalBrakeCalculationResult calculationResult,
                                               MechanicalBrakeCheckStatus mechanicalBrakeCheckStatus,
                                               MechanicalBrakeCatalogData mechanicalBrakeCatalogData)
        {
            MechanicalBrakeCheckResult = new MechanicalBrakeCheckResult(calculationResult);
            MechanicalBrakeCheckLimits = new MechanicalBrakeCheckLimits(calculationResult);
            MechanicalBrakeCheckStatus = mechanicalBrakeCheckStatus;
            MechanicalBrakeCatalogData = mechanicalBrakeCatalogData;
        }

        /// <summary>
        /// Each part is copied through its own Clone, and a null part stays null in the copy.
        /// </summary>
        public MechanicalBrakeDimensioningData Clone()
        {
            return new MechanicalBrakeDimensioningData(MechanicalBrakeCheckResult?.Clone(),
                                                       MechanicalBrakeCheckStatus?.Clone(),
                                                       MechanicalBrakeCatalogData?.Clone(),
                                                       MechanicalBrakeCheckLimits?.Clone());
        }

        /// <summary>
        /// The static object.Equals calls treat two null parts as equal and otherwise use each
        /// part's own Equals.
        /// </summary>
        public bool Equals(MechanicalBrakeDimensioningData other)
        {
            return other != null &&
                   Equals(MechanicalBrakeCheckResult, other.MechanicalBrakeCheckResult) &&
                   Equals(MechanicalBrakeCheckStatus, other.MechanicalBrakeCheckStatus) &&
                   Equals(MechanicalBrakeCatalogData, other.MechanicalBrakeCatalogData) &&
                   Equals(MechanicalBrakeCheckLimits, other.MechanicalBrakeCheckLimits);
        }

        public override bool Equals(object obj) => Equals(obj as MechanicalBrakeDimensioningData);

        /// <summary>
        /// Hashes the same four parts that Equals compares, so the result depends on each part's
        /// own GetHashCode.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(MechanicalBrakeCheckResult,
                                                              MechanicalBrakeCheckStatus,
                                                              MechanicalBrakeCatalogData,
                                                              MechanicalBrakeCheckLimits);
    }
}
