using Shared.CE.DomainModel.Validation;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.SafetyLicenceValidation;

/// <summary>
/// This class is represents the pipeline item for performing the Safety licence count validation
/// across all the control units present in view.
/// </summary>
public class ValidateTotalSafetyLicenceCount : PipeBase<IEnumerable<ExtendedAxisPropertyContainer>, SafetyLicenceValidationFlags>
{
  #region Fields
  /// <summary>
  /// Both counts are fixed at construction, so every request is checked against the same licence
  /// totals.
  /// </summary>
  private readonly int _extendedLicenceCount;
  private readonly int _advancedLicenceCount;
  #endregion

  #region Constructors
  /// <summary>
  /// Initializes a new instance of the <see cref="ValidateTotalSafetyLicenceCount"/> class.
  /// </summary>
  /// <param name="extendedLicenceCount">Extended Safety Licence count.</param>
  /// <param name="advancedLicenceCount">Advanced Safety Licence count.</param>
  public ValidateTotalSafetyLicenceCount(int extendedLicenceCount, int advancedLicenceCount)
  {
    _extendedLicenceCount = extendedLicenceCount;
    _advancedLicenceCount = advancedLicenceCount;
  }
  #endregion

  #region Methods
  /// <summary>
  /// Handles the validation by checking arithmetic sum of safety licenses exceeding the
  /// total safety axis count in the project.
  /// </summary>
  /// <param name="input">Assigned Axis datas.</param>
  /// <param name="prevResult">Safety Licences validation flags.</param>
  /// <returns> SafetyLicenceValidationFlags instance.</returns>
  protected override SafetyLicenceValidationFlags? HandleRequest(
      IEnumerable<ExtendedAxisPropertyContainer> input,
      SafetyLicenceValidationFlags? prevResult)
  {
    // A null result from an earlier pipe step is passed straight on, so no flags are set for it.
    if (prevResult is null)
    {
      return prevResult;
    }

    // As of now only safety category or need for safety axes are considered as safety axes.
    // If category is extended or advanced, they are considered as safety axes.
    var safetyAxesCount = input.Count(
        pc => pc.SafetyCategory == SafetyCategory.Extended || pc.SafetyCategory == SafetyCategory.Advanced);

    // Raises the warning only when the licences strictly exceed the safety axes. For example, 2
    // extended and 1 advanced licence against 3 safety axes gives no warning, while 4 licences
    // would. Fewer licences than axes never sets this flag here.
    prevResult.MoreThanSufficientLicenceWarning = (_extendedLicenceCount + _advancedLicenceCount) > safetyAxesCount;

    return prevResult;
  }
  #endregion
}
