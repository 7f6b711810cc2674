/*
 * Supplies pairs of utilization values for safety functions, keyed by control mode, performance
 * level and safety category, along with a utilization factor passed in at construction. The
 * constructor builds a fixed table of twelve entries, and GetSafetyUtilization reads it, falling
 * back to zeros for any key not listed. Clone passes only the factor and relies on the constructor
 * to rebuild the same table. Equality and hashing cover both the table contents and the factor.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.DomainModel.Utilization;

public sealed class SafetyDataProvider : ICloneable<SafetyDataProvider>, IEquatable<SafetyDataProvider>
{
    public SafetyDataProvider(Double utilizationFactor)
    {
        // The values vary only with performance level: every High entry is (3.0, 1.3) and every
        // Medium entry is (2.5, 1.1), whatever the control mode and whether the category is
        // Extended or Advanced.
        SafetyUtilizations = new Dictionary<(ControlMode, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel, SafetyCategory), OrdinalData>
        {
            // Standard mode
            [(ControlMode.Servo, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.High, SafetyCategory.Extended)] = new(first: 3.0, nth: 1.3),
            [(ControlMode.Servo, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.High, SafetyCategory.Advanced)] = new(first: 3.0, nth: 1.3),
            [(ControlMode.Servo, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.Medium, SafetyCategory.Extended)] = new(first: 2.5, nth: 1.1),
            [(ControlMode.Servo, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.Medium, SafetyCategory.Advanced)] = new(first: 2.5, nth: 1.1),

            // Extended mode
            [(ControlMode.Vector, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.High, SafetyCategory.Extended)] = new(first: 3.0, nth: 1.3),
            [(ControlMode.Vector, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.High, SafetyCategory.Advanced)] = new(first: 3.0, nth: 1.3),
            [(ControlMode.Vector, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.Medium, SafetyCategory.Extended)] = new(first: 2.5, nth: 1.1),
            [(ControlMode.Vector, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.Medium, SafetyCategory.Advanced)] = new(first: 2.5, nth: 1.1),

            // High-Availability mode
            [(ControlMode.V_f, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.High, SafetyCategory.Extended)] = new(first: 3.0, nth: 1.3),
            [(ControlMode.V_f, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.High, SafetyCategory.Advanced)] = new(first: 3.0, nth: 1.3),
            [(ControlMode.V_f, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.Medium, SafetyCategory.Extended)] = new(first: 2.5, nth: 1.1),
            [(ControlMode.V_f, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.Medium, SafetyCategory.Advanced)] = new(first: 2.5, nth: 1.1)
        };

        UtilizationFactor = utilizationFactor;
    }

    /// <summary>
    /// The property is a getter-only Dictionary, but callers can still add or replace entries. Such
    /// changes affect lookups, Equals and GetHashCode, while Clone rebuilds the constructor's table
    /// and does not carry them over.
    /// </summary>
    public Dictionary<(ControlMode controlMode,
                       Shared.Common.DomainModel.Commons.Enums.PerformanceLevel performanceLevel,
                       SafetyCategory safetyCategory), OrdinalData> SafetyUtilizations { get; }

    public Double UtilizationFactor { get; }

    /// <summary>
    /// Any combination not in the table yields a new OrdinalData with both values set to 0.0
    /// instead of throwing. For example, a performance level other than High or Medium, if the enum
    /// has one, returns (0.0, 0.0).
    /// </summary>
    public OrdinalData GetSafetyUtilization(ControlMode controlMode,
                                            Shared.Common.DomainModel.Commons.Enums.PerformanceLevel performance,
                                            SafetyCategory safetyCategory) => SafetyUtilizations.TryGetValue(
        (controlMode, performance, safetyCategory), out OrdinalData ordinalData)
        ? ordinalData
        : new OrdinalData(first: 0.0, nth: 0.0);

    public SafetyDataProvider Clone() => new(UtilizationFactor);

    public override Boolean Equals(Object? obj)
    {
        if (ReferenceEquals(objA: this, objB: obj))
        {
            return true;
        }

        // A null or non-SafetyDataProvider argument becomes null through the as cast, and the
        // typed Equals then returns false.
        return Equals(other: obj as SafetyDataProvider);
    }

    public Boolean Equals(SafetyDataProvider? other) => other is not null
                                                     && SafetyUtilizations.SequenceEqualSafe(second: other
                                                         .SafetyUtilizations) 
                                                     && Siemens.Sizer.Significance.Compare.Double.IsEqual(first: UtilizationFactor,
                                                         second: other.UtilizationFactor);

    public override Int32 GetHashCode() => HashCode.Combine(SafetyUtilizations.GetEnumerableHashCode(),
        UtilizationFactor);
}
