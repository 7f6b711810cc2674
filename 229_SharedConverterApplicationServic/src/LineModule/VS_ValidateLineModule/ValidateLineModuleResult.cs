// Result of the line module validation (missing from the first commit; 140's LineModule stores it, 137 and 141 read it).
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainModel.LineModule.Validation;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Converter.ApplicationServices.LineModule.VS_ValidateLineModule;

/// <summary>
/// Immutable result of the line module validation: the dimensioning status, the configuration
/// engine result, the effective power cable length, and the combi and parallel-connection figures.
/// It supports cloning and value equality.
/// </summary>
public sealed class ValidateLineModuleResult : ConverterValidationResult<ValidateLineModuleResult>
{
    public LineModuleDimensioningStatus DimensioningStatus { get; }

    public ConfigurationEngineServiceResult ConfigurationEngineResult { get; }

    /// <summary>
    /// Taken from the helper's dimensioning data; it is 0 in the not-in-database result.
    /// </summary>
    public double EffectivePowerCableLength { get; }

    /// <summary>Axes of the DC link that the combi line module can not take.</summary>
    public IEnumerable<string> UnassignedAxisIds { get; }

    /// <summary>
    /// Comes from the combi combination data; it is 0 for a product that is not a combi module and
    /// in the not-in-database result.
    /// </summary>
    public int ExpansionMotorModuleMaxAxesCount { get; }

    /// <summary>Most line modules of this type that may run in parallel.</summary>
    public int MaxParallel { get; }

    /// <summary>
    /// True when the requested parallel connections do not exceed MaxParallel. It is false in the
    /// not-in-database result.
    /// </summary>
    public bool IsNumberOfParallelLineModulesSupported { get; }

    public ValidateLineModuleResult(LineModuleDimensioningStatus dimensioningStatus, ConfigurationEngineServiceResult configurationEngineResult,
        double effectivePowerCableLength, IEnumerable<string> unassignedAxisIds, int expansionMotorModuleMaxAxesCount, int maxParallel,
        bool isNumberOfParallelLineModulesSupported)
    {
        DimensioningStatus = dimensioningStatus;
        ConfigurationEngineResult = configurationEngineResult;
        EffectivePowerCableLength = effectivePowerCableLength;
        UnassignedAxisIds = unassignedAxisIds;
        ExpansionMotorModuleMaxAxesCount = expansionMotorModuleMaxAxesCount;
        MaxParallel = maxParallel;
        IsNumberOfParallelLineModulesSupported = isNumberOfParallelLineModulesSupported;
    }

    /// <summary>
    /// A result without a dimensioning status counts as Ok; otherwise the status's Ok_Applicability
    /// decides.
    /// </summary>
    public override ValidationResult OverallValidationResult => DimensioningStatus?.Ok_Applicability ?? ValidationResult.Ok;

    /// <summary>
    /// The axis ids are copied element by element with an identity selector, since the strings
    /// themselves can be shared. A null sequence stays null, as do a null status and a null
    /// configuration result.
    /// </summary>
    public override ValidateLineModuleResult Clone() =>
        new(DimensioningStatus?.Clone(), ConfigurationEngineResult?.Clone(), EffectivePowerCableLength, UnassignedAxisIds?.CloneEnumerable(x => x),
            ExpansionMotorModuleMaxAxesCount, MaxParallel, IsNumberOfParallelLineModulesSupported);

    /// <summary>
    /// The cable length is compared with the Significance tolerance instead of ==. The axis id
    /// sequences are compared through SequenceEqualSafe, and the counts and flag must match
    /// exactly.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is ValidateLineModuleResult other &&
               DimensioningStatus.ObjectsEqual(other.DimensioningStatus) &&
               ConfigurationEngineResult.ObjectsEqual(other.ConfigurationEngineResult) &&
               Compare.Double.IsEqual(EffectivePowerCableLength, other.EffectivePowerCableLength) &&
               ObjectExtensions.SequenceEqualSafe(UnassignedAxisIds, other.UnassignedAxisIds) &&
               ExpansionMotorModuleMaxAxesCount == other.ExpansionMotorModuleMaxAxesCount &&
               MaxParallel == other.MaxParallel &&
               IsNumberOfParallelLineModulesSupported == other.IsNumberOfParallelLineModulesSupported;
    }

    /// <summary>
    /// The axis id sequence contributes through GetEnumerableHashCode, and the other members are
    /// combined directly.
    /// </summary>
    public override int GetHashCode() =>
        HashCode.Combine(DimensioningStatus, ConfigurationEngineResult, EffectivePowerCableLength, UnassignedAxisIds.GetEnumerableHashCode(),
            ExpansionMotorModuleMaxAxesCount, MaxParallel, IsNumberOfParallelLineModulesSupported);
}
