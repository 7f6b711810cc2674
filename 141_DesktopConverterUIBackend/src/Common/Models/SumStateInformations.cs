/*
 * Immutable summary of a converter's validation result and dimensioning status, optionally with
 * pending, error and detail-relevance flags.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Validation;

namespace Desktop.Converter.UI.Backend.Common.Models;

public class SumStateInformations
{
    public bool Pending { get; }
    public bool ErrorOccurred { get; }
    public bool DetailStateRelevant { get; }
    public ValidationResult ConverterValidationResult { get; }
    public DimensioningStatusBase ConverterDimensioningState { get; }

    /// <summary>
    /// Chains to the two-argument constructor for the results and then sets the three flags; that
    /// constructor used on its own leaves all three false.
    /// </summary>
    public SumStateInformations(bool pending, bool errorOccurred, bool detailStateRelevant, ValidationResult converterValidationResult,
        DimensioningStatusBase frequencyConverterDimensioningState) : this(converterValidationResult, frequencyConverterDimensioningState)
    {
        Pending = pending;
        ErrorOccurred = errorOccurred;
        DetailStateRelevant = detailStateRelevant;
    }

    public SumStateInformations(ValidationResult frequencyConverterValidationResult, DimensioningStatusBase frequencyConverterDimensioningState)
    {
        ConverterValidationResult = frequencyConverterValidationResult;
        ConverterDimensioningState = frequencyConverterDimensioningState;
    }
}
