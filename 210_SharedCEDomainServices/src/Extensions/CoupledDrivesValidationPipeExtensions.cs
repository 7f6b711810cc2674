namespace Shared.CE.DomainServices.Extensions;

using System.Diagnostics.CodeAnalysis;
using Shared.CE.DomainServices.CoupledDrivesValidation;

/// <summary>
/// Extensions for alarm CoupledDrivesValidationPipe.
/// </summary>
public static class CoupledDrivesValidationPipeExtensions
{
  #region Public Methods

  /// <summary>
  /// Determines whether the pipe input is valid for alarm calculations.
  /// An input is valid if the pipe input is not <c>null</c>. AssignedAxes must not be <c>null</c>.
  /// </summary>
  /// <param name="input">Assignment validation pipe input.</param>
  /// <returns><c>true</c> if <paramref name="input"/> is valid; otherwise, <c>false</c>.</returns>
  public static bool IsValid([NotNullWhen(true)] this CoupledDrivesValidationPipeInput input)
  {
    // Unlike the assignment pipe check, only AssignedAxes is required here.
    return input != null && input.AssignedAxes != null;
  }
  #endregion
}
