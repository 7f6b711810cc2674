using System;
using System.Collections.Generic;
using System.Linq;

using Shared.Common.DomainModel.Commons;

namespace Desktop.CE.PlugIn.Types.ControlUnit;

/// <summary>
/// Maps each validation type to the storage keys that hold its flags. The cross-unit broker clears
/// keys by these lists, so a key missing from its list is never removed.
/// </summary>
public class ControlUnitValidationFlagsStorageNameProvider : IValidationFlagsStorageNameProvider
{
  public static readonly IEnumerable<string> AssignmentValidationNames =
    [
      ValidationStorageConstants.VectorXORServoError,
      ValidationStorageConstants.MixedModeWithXxlowError,
      ValidationStorageConstants.MaxLineModuleCountExceededError,
      ValidationStorageConstants.Utilization,
      ValidationStorageConstants.HasPerformanceLicence,
      ValidationStorageConstants.DmmPerformanceCombinationError,
      ValidationStorageConstants.NotDriveCliqCompatibleLineModuleError,
      ValidationStorageConstants.MaxEncoderCountError,
      ValidationStorageConstants.SingleAxisWithoutCUAError,
      ValidationStorageConstants.OutOfScopeError,
      ValidationStorageConstants.CombiNotSupportedError,
      ValidationStorageConstants.MaxCombiParticipantsExceededError,
      ValidationStorageConstants.CombiExpansionPulseFrequencyLimitError,
      ValidationStorageConstants.MaxHighPerformanceAxisPerCUExceededError,
      ValidationStorageConstants.Combi828DMaxDQHubCountExceededError,
      ValidationStorageConstants.ParallelLineModuleSinumerikSupportError,
      ValidationStorageConstants.IncompatibleConverterError
    ];

  public static readonly IEnumerable<string> AxisControlModeValidationNames =
    [
      ValidationStorageConstants.ControlModeValidationError
    ];

  public static readonly IEnumerable<string> SafetyLicenceValidationNames =
    [
      ValidationStorageConstants.NoSufficientExtendedLicenceError,
      ValidationStorageConstants.NoSufficientAdvancedLicenceError,
      ValidationStorageConstants.MoreThanSufficientLicenceWarning
    ];

  /// <summary>
  /// DeleteResult in ValidateCrossControlUnitBrokerStateManager removes these keys, so a new
  /// cross-unit flag must be added here as well.
  /// </summary>
  public static readonly IEnumerable<string> CrossControlUnitValidationNames =
    [
      ValidationStorageConstants.CombiSeparatedError,
      ValidationStorageConstants.Combi828DMomoSeparatedError,
      ValidationStorageConstants.CombiMixedOtherAxesWith828DError
    ];

  public static readonly IEnumerable<string> TerminalModuleValidationNames =
    [
      ValidationStorageConstants.InvalidTerminalModuleError,
      ValidationStorageConstants.Unsupported828dCombiTerminalModuleError
    ];

  public static readonly IEnumerable<string> CoupledDrivesValidationNames =
    [
      ValidationStorageConstants.CoupledDrivesCountLimitWarning,
      ValidationStorageConstants.GantryUnsupportedAxisTypeError
    ];

  /// <summary>
  /// Any value without a case throws ArgumentException, so a new ValidationType member needs a case
  /// here. All concatenates the groups lazily in this order without removing duplicates: 17 + 1 + 3
  /// + 3 + 2 + 2 = 28 names.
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
  /// Same as asking for ValidationType.All.
  /// </summary>
  public IEnumerable<string> GetNames()
    => GetNames(ValidationType.All);
}
