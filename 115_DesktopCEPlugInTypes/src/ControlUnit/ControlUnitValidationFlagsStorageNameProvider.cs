/*
 * Maps each validation type to a fixed list of storage property names under which its control-unit
 * validation flags are kept. Each list is a static sequence shared by all instances. GetNames
 * picks a list by type, and the All type, which the parameterless overload also uses, chains the
 * six lists together. Code that writes or removes flags, such as the cross-control-unit broker
 * manager, relies on these names matching the properties it stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.PropertyNames.ControlUnit;

namespace Desktop.CE.PlugIn.Types.ControlUnit;

public class ControlUnitValidationFlagsStorageNameProvider : IValidationFlagsStorageNameProvider
{
  /// <summary>
  /// This list has seventeen names. Besides error flags it holds Utilization and
  /// HasPerformanceLicence, so any caller removing entries by this list removes those two as well.
  /// </summary>
  public static readonly IEnumerable<string> AssignmentValidationNames =
    [
      ControlUnitStoragePropertyNames.VectorXORServoError,
      ControlUnitStoragePropertyNames.MixedModeWithXxlowError,
      ControlUnitStoragePropertyNames.MaxLineModuleCountExceededError,
      ControlUnitStoragePropertyNames.Utilization,
      ControlUnitStoragePropertyNames.HasPerformanceLicence,
      ControlUnitStoragePropertyNames.DmmPerformanceCombinationError,
      ControlUnitStoragePropertyNames.NotDriveCliqCompatibleLineModuleError,
      ControlUnitStoragePropertyNames.MaxEncoderCountError,
      ControlUnitStoragePropertyNames.SingleAxisWithoutCUAError,
      ControlUnitStoragePropertyNames.OutOfScopeError,
      ControlUnitStoragePropertyNames.CombiNotSupportedError,
      ControlUnitStoragePropertyNames.MaxCombiParticipantsExceededError,
      ControlUnitStoragePropertyNames.CombiExpansionPulseFrequencyLimitError,
      ControlUnitStoragePropertyNames.MaxHighPerformanceAxisPerCUExceededError,
      ControlUnitStoragePropertyNames.Combi828DMaxDQHubCountExceededError,
      ControlUnitStoragePropertyNames.ParallelLineModuleSinumerikSupportError,
      ControlUnitStoragePropertyNames.IncompatibleConverterError
    ];

  public static readonly IEnumerable<string> AxisControlModeValidationNames =
    [
      ControlUnitStoragePropertyNames.ControlModeValidationError
    ];

  /// <summary>
  /// This list mixes two error names with one warning name, and this class gives them no different
  /// handling.
  /// </summary>
  public static readonly IEnumerable<string> SafetyLicenceValidationNames =
    [
      ControlUnitStoragePropertyNames.NoSufficientExtendedLicenceError,
      ControlUnitStoragePropertyNames.NoSufficientAdvancedLicenceError,
      ControlUnitStoragePropertyNames.MoreThanSufficientLicenceWarning
    ];

  /// <summary>
  /// These must stay in step with the three flags that ValidateCrossControlUnitBrokerStateManager
  /// reads in GetResult, because its DeleteResult removes exactly these names.
  /// </summary>
  public static readonly IEnumerable<string> CrossControlUnitValidationNames =
    [
      ControlUnitStoragePropertyNames.CombiSeparatedError,
      ControlUnitStoragePropertyNames.Combi828DMomoSeparatedError,
      ControlUnitStoragePropertyNames.CombiMixedOtherAxesWith828DError
    ];

  public static readonly IEnumerable<string> TerminalModuleValidationNames =
    [
      ControlUnitStoragePropertyNames.InvalidTerminalModuleError,
      ControlUnitStoragePropertyNames.Unsupported828dCombiTerminalModuleError
    ];

  public static readonly IEnumerable<string> CoupledDrivesValidationNames =
    [
      ControlUnitStoragePropertyNames.CoupledDrivesCountLimitWarning,
      ControlUnitStoragePropertyNames.GantryUnsupportedAxisTypeError
    ];

  /// <summary>
  /// Any enum value outside the listed cases, such as a cast integer, throws ArgumentException
  /// instead of returning an empty sequence.
  /// </summary>
  public IEnumerable<string> GetNames(ValidationType validationType)
    => validationType switch
    {
      ValidationType.Assignment => AssignmentValidationNames,
      ValidationType.AxisControlMode => AxisControlModeValidationNames,
      ValidationType.SafetyLicence => SafetyLicenceValidationNames,
      ValidationType.CrossControlUnit => CrossControlUnitValidationNames,
      ValidationType.TerminalModule => TerminalModuleValidationNames,
      ValidationType.CoupledDrives => CoupledDrivesValidationNames,
      ValidationType.All =>
        AssignmentValidationNames
          .Concat(AxisControlModeValidationNames)
          .Concat(SafetyLicenceValidationNames)
          .Concat(CrossControlUnitValidationNames)
          .Concat(TerminalModuleValidationNames)
          .Concat(CoupledDrivesValidationNames),
      _ => throw new ArgumentException($"Unsupported validation type: {validationType}")
    };

  /// <summary>
  /// Returns all 28 names in the order Assignment, AxisControlMode, SafetyLicence,
  /// CrossControlUnit, TerminalModule, CoupledDrives. The Concat chain is lazy and is walked afresh
  /// on each enumeration.
  /// </summary>
  public IEnumerable<string> GetNames()
    => GetNames(ValidationType.All);
}
