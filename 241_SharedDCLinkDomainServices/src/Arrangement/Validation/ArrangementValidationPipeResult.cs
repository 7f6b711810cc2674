namespace Shared.DCLink.DomainServices.Arrangement.Validation;

using Shared.DCLink.DomainModel.Arrangement;

/// <summary>
/// Record that has all the required output variables for the pipes which will
/// implement arrangement validation.
/// </summary>
public record ArrangementValidationPipeResult
{
    /// <summary>
    /// Each result starts with three new non-null parts, so pipes can write into them without null
    /// checks. The setters let a stage swap in a whole part.
    /// </summary>
    public ArrangementValidationPipeResult()
    {
        DimensionValidationResult = new DimensionValidationResult();
        ValidationFlags = new ValidationFlags();
        ValidationValues = new ValidationValues();
    }

    /// <summary>
    /// Updated list of results after dimension validation.
    /// </summary>
    public DimensionValidationResult DimensionValidationResult { get; set; }

    /// <summary>
    /// Validation flags (all required mounting bridges exist etc).
    /// </summary>
    public ValidationFlags ValidationFlags { get; set; }

    /// <summary>
    /// Values that are required for later validation stages (totals, fed by etc).
    /// </summary>
    public ValidationValues ValidationValues { get; set; }
}
