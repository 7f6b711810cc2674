using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Extensions;

namespace Shared.CE.DomainServices.CoupledDrivesValidation;

/// <summary>
/// Checks that the amount of gantry axis and main-sub axis does not exceed a certain number.
/// </summary>
/// <seealso cref="PipeBase{In,Out}" />
public class ValidateCoupledAxisCount : PipeBase<CoupledDrivesValidationPipeInput, CoupledDrivesValidationData>
{
    private readonly int _countLimit;

    /// <summary>
    /// The default limit is 3 coupled axes.
    /// </summary>
    public ValidateCoupledAxisCount()
        : this(3)
    {
    }

    public ValidateCoupledAxisCount(int countLimit)
    {
        _countLimit = countLimit;
    }

    protected override CoupledDrivesValidationData HandleRequest(CoupledDrivesValidationPipeInput input, CoupledDrivesValidationData prevResult)
    {
        // Non-Sinumerik CPUs, invalid input or a missing result leave the previous result
        // untouched.
        if (!input.IsValid() || prevResult == null || input.CpuType.IsSinumerik() == false)
        {
            return prevResult;
        }

        (bool, int, int) validateResult = Validate(input.AssignedAxes);

        var countLimitExceeds = validateResult.Item1;
        var coupledAxisCount = validateResult.Item2;
        var countLimit = validateResult.Item3;

        prevResult.Flags.CoupledDrivesCountLimitWarning = countLimitExceeds;
        prevResult.Values.CoupledDrivesCount = coupledAxisCount;
        prevResult.Values.CoupledDrivesCountLimit = countLimit;

        return prevResult;
    }

    /// <summary>
    /// Validates the specified assigned axes.
    /// </summary>
    /// <param name="assignedAxes">The assigned axes.</param>
    /// <returns>
    ///   Whether the count limit is exceeded, the number of coupled axes and the count limit.
    /// </returns>
    private (bool countLimitExceeds, int coupledAxisCount, int countLimit) Validate(IEnumerable<ExtendedAxisPropertyContainer> assignedAxes)
    {
        // An axis that is both gantry and main-sub is counted once.
        var coupledAxisCount = assignedAxes.Count(x => x.IsGantry || x.IsMainSub);

        // The limit itself is allowed. With the default of 3, a count of 4 sets the warning and a
        // count of 3 does not.
        return (coupledAxisCount > _countLimit, coupledAxisCount, _countLimit);
    }
}
