namespace Shared.CE.DomainServices.Extensions;

using System.Diagnostics.CodeAnalysis;
using Shared.CE.DomainServices.AssignmentValidation;
using Shared.Common.DomainModel.Commons;

/// <summary>
/// Extensions for alarm AssignmentValidationPipe.
/// </summary>
public static class AssignmentValidationPipeExtensions
{
  #region Public Methods

  /// <summary>
  /// Determines whether the pipe input is valid for alarm calculations.
  /// An input is valid if the pipe input is not <c>null</c>. Both the lists AssignedAxes and
  /// AssignedLineModules must not be <c>null</c>.
  /// </summary>
  /// <param name="input">Assignment validation pipe input.</param>
  /// <returns><c>true</c> if <paramref name="input"/> is valid; otherwise, <c>false</c>.</returns>
  public static bool IsValid([NotNullWhen(true)] this AssignmentValidationPipeInput input)
  {
    // Used as the guard for every extension here, and NotNullWhen lets callers use input without
    // further null checks after a true result.
    return input != null && input.AssignedAxes != null && input.AssignedLineModules != null;
  }

  /// <summary>
  /// Converts the assigned axes and linemodules respectively. 
  /// </summary>
  /// <param name="input">The input.</param>
  /// <returns>PropertyContainer.</returns>
  public static IEnumerable<PropertyContainer> GetAssignedCombiItems(this AssignmentValidationPipeInput input)
  {
    // An invalid input gives an empty sequence rather than an exception.
    if (!input.IsValid())
    {
      return Array.Empty<PropertyContainer>();
    }

    var assignedItems = new List<PropertyContainer>();
    // Line modules are added before axes, so this order is kept in the result. Only combi items,
    // that is those with a non-empty combi id, are taken.
    assignedItems.AddRange(input.AssignedLineModules.Where(x => !string.IsNullOrEmpty(x.GetCombiId())));
    assignedItems.AddRange(input.AssignedAxes.Where(x => !string.IsNullOrEmpty(x.GetCombiId())));

    return assignedItems.ToArray();
  }
  #endregion
}
