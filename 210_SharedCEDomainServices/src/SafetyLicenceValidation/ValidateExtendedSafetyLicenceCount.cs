/*
 * Checks whether the licence pool covers the axes in the Extended safety category, where advanced
 * licences also count toward extended axes, and writes the result into the shared validation
 * flags.
 */
using Shared.CE.DomainModel.Validation;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using System.Diagnostics.CodeAnalysis;

namespace Shared.CE.DomainServices.SafetyLicenceValidation;

public class ValidateExtendedSafetyLicenceCount : PipeBase<IEnumerable<ExtendedAxisPropertyContainer>, SafetyLicenceValidationFlags>
{
    private readonly int _extendedLicenceCount;
    private readonly int _advancedLicenceCount;

    public ValidateExtendedSafetyLicenceCount(int extendedLicenceCount, int advancedLicenceCount)
    {
        _extendedLicenceCount = extendedLicenceCount;
        _advancedLicenceCount = advancedLicenceCount;
    }

    protected override SafetyLicenceValidationFlags? HandleRequest(
        IEnumerable<ExtendedAxisPropertyContainer> input,
        SafetyLicenceValidationFlags? prevResult)
    {
        if (prevResult is null) return prevResult;

        var extendedActiveAxes = input.Count(pc => pc.SafetyCategory == SafetyCategory.Extended);
        // Only Extended axes are counted, against the sum of both licence counts: 2 extended plus
        // 1 advanced licence with 4 extended axes gives 3 < 4, which sets the error.
        prevResult.NoSufficientExtendedLicenceError =
            _extendedLicenceCount + _advancedLicenceCount < extendedActiveAxes;

        return prevResult;
    }
}
