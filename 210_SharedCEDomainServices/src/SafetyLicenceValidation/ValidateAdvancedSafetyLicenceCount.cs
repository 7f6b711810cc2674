/*
 * Checks whether the available advanced safety licences cover every axis whose safety category is
 * Advanced, and records the outcome on the flags object passed along the pipeline.
 */
using Shared.CE.DomainModel.Validation;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.SafetyLicenceValidation;

public class ValidateAdvancedSafetyLicenceCount : PipeBase<IEnumerable<ExtendedAxisPropertyContainer>, SafetyLicenceValidationFlags>
{
    private readonly int _advancedLicenceCount;

    public ValidateAdvancedSafetyLicenceCount(int advancedLicenceCount)
    {
        _advancedLicenceCount = advancedLicenceCount;
    }

    protected override SafetyLicenceValidationFlags? HandleRequest(IEnumerable<ExtendedAxisPropertyContainer> input,
        SafetyLicenceValidationFlags? prevResult)
    {
        if (prevResult is null) return prevResult;

        var advancedSafetyActiveAxes = input.Count(pc =>
            pc.SafetyCategory == SafetyCategory.Advanced);
        // The flag is set either way, not only raised: 2 licences and 3 advanced axes gives 2 < 3,
        // so the error is true, while equal counts clear it.
        prevResult.NoSufficientAdvancedLicenceError = _advancedLicenceCount < advancedSafetyActiveAxes;

        return prevResult;
    }
}
