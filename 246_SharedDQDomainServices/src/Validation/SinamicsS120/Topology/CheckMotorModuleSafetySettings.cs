/*
 * Counts each line's axes with Advanced or Extended safety. It sets an error flag when any line
 * has more than four, and keeps the largest such count in ExtendedOrAdvancedSafetyCount.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Validation.Commons.Topology;

namespace Shared.DQ.DomainServices.Validation.SinamicsS120.Topology;

public sealed class CheckMotorModuleSafetySettings : PipeBase<TopologyValidationPipeInput, TopologyValidationPipeResult>
{
    protected override TopologyValidationPipeResult HandleRequest(TopologyValidationPipeInput input, TopologyValidationPipeResult prevResult)
    {
        // Guard dog idiom
        if (input == null || input.ActualLines == null)
        {
            return prevResult;
        }

        foreach (DriveCliqLine line in input.ActualLines)
        {
            int axisCount = line.GetAxisCount(SafetyCategory.Advanced, SafetyCategory.Extended);

            // Example: 5 qualifying axes on one line set the flag; nothing here resets it to
            // false.
            if (axisCount > 4)
            {
                prevResult.ValidationFlags.MaxExtendedOrAdvancedSafetyCountExceededError = true;
            }

            // Running maximum that starts from whatever prevResult already holds.
            if (axisCount > prevResult.ValidationValues.ExtendedOrAdvancedSafetyCount)
            {
                prevResult.ValidationValues.ExtendedOrAdvancedSafetyCount = axisCount;
            }
        }

        return prevResult;
    }
}
