using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.DomainModel.Utilization;

/// <summary>
/// Table of safety utilization figures keyed by control mode, performance level and safety
/// category, plus a utilization factor.
/// </summary>
public sealed class SafetyDataProvider : ICloneable<SafetyDataProvider>, IEquatable<SafetyDataProvider>
{
    public SafetyDataProvider(Double utilizationFactor)
    {
        // Every instance starts from this same fixed table; the utilization factor does not scale
        // any entry. Performance level E maps to 3.0/1.3 and D to 2.5/1.1 in every mode and
        // category.
        SafetyUtilizations = new Dictionary<(ControlMode, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel, SafetyCategory), OrdinalData>
        {
            // Standard mode
            [(ControlMode.Standard, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.E, SafetyCategory.Three)] = new(Value: 3.0, Consumption: 1.3),
            [(ControlMode.Standard, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.E, SafetyCategory.Four)] = new(Value: 3.0, Consumption: 1.3),
            [(ControlMode.Standard, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.D, SafetyCategory.Three)] = new(Value: 2.5, Consumption: 1.1),
            [(ControlMode.Standard, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.D, SafetyCategory.Four)] = new(Value: 2.5, Consumption: 1.1),

            // Extended mode
            [(ControlMode.Extended, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.E, SafetyCategory.Three)] = new(Value: 3.0, Consumption: 1.3),
            [(ControlMode.Extended, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.E, SafetyCategory.Four)] = new(Value: 3.0, Consumption: 1.3),
            [(ControlMode.Extended, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.D, SafetyCategory.Three)] = new(Value: 2.5, Consumption: 1.1),
            [(ControlMode.Extended, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.D, SafetyCategory.Four)] = new(Value: 2.5, Consumption: 1.1),

            // High-Availability mode
            [(ControlMode.HighAvailability, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.E, SafetyCategory.Three)] = new(Value: 3.0, Consumption: 1.3),
            [(ControlMode.HighAvailability, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.E, SafetyCategory.Four)] = new(Value: 3.0, Consumption: 1.3),
            [(ControlMode.HighAvailability, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.D, SafetyCategory.Three)] = new(Value: 2.5, Consumption: 1.1),
            [(ControlMode.HighAvailability, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.D, SafetyCategory.Four)] = new(Value: 2.5, Consumption: 1.1)
        };

        UtilizationFactor = utilizationFactor;
    }

    public Dictionary<(ControlMode controlMode,
                       Shared.Common.DomainModel.Commons.Enums.PerformanceLevel performanceLevel,
                       SafetyCategory safetyCategory), OrdinalData> SafetyUtilizations { get; }

    public Double UtilizationFactor { get; }

    /// <summary>
    /// A combination missing from the table, such as any level other than D or E, yields a zero
    /// Value and Consumption instead of throwing.
    /// </summary>
    public OrdinalData GetSafetyUtilization(ControlMode controlMode,
                                            Shared.Common.DomainModel.Commons.Enums.PerformanceLevel performance,
                                            SafetyCategory safetyCategory) => SafetyUtilizations.TryGetValue(
        (controlMode, performance, safetyCategory), out OrdinalData ordinalData)
        ? ordinalData
        : new OrdinalData(Value: 0.0, Consumption: 0.0);

    /// <summary>
    /// Builds a fresh table from the constructor, so entries added to or changed in this instance's
    /// dictionary do not carry over to the copy.
    /// </summary>
    public SafetyDataProvider Clone() => new(UtilizationFactor);

    public override Boolean Equals(Object? obj)
    {
        if (ReferenceEquals(objA: this, objB: obj))
        {
            return true;
        }

        return Equals(other: obj as SafetyDataProvider);
    }

    /// <summary>
    /// Compares the dictionaries entry by entry and the factor through a tolerance comparison
    /// rather than exact double equality.
    /// </summary>
    public Boolean Equals(SafetyDataProvider? other) => other is not null
                                                     && SafetyUtilizations.SequenceEqualSafe(other: other
                                                         .SafetyUtilizations) 
                                                     && Siemens.Sizer.Significance.Compare.Double.IsEqual(v1: UtilizationFactor,
                                                         v2: other.UtilizationFactor);

    /// <summary>
    /// The factor goes into the hash as its exact double, so two factors the tolerance counts as
    /// equal can hash differently.
    /// </summary>
    public override Int32 GetHashCode() => HashCode.Combine(SafetyUtilizations.GetEnumerableHashCode(),
        UtilizationFactor);
}
