/*
 * Computes the traversing distance only for linear-feeder mechanics and returns it wrapped in a
 * result.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Load.ApplicationServices.Common.SS_CalculateTraversingDistance;
using Shared.Load.DomainServices.MechanicalSystems.Calculators.LinearOutput.LinearFeeder;
using System.Threading;
using Shared.Load.DomainModel.MechanicalSystems.Constants;

namespace Shared.Load.ApplicationServices.Common.SS_CalculateTraversingDistance;

public sealed class CalculateTraversingDistanceJob : ServiceJobExBase<CalculateTraversingDistanceInput, CalculateTraversingDistanceResult>
{
    public CalculateTraversingDistanceJob(IServiceInfrastructure serviceInfrastructure) : base(serviceInfrastructure)
    {
    }

    public override CalculateTraversingDistanceResult Execute(CalculateTraversingDistanceInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        // Starts at 0 rather than null, so a missing input, a missing definition or any other
        // mechanics type gives a distance of 0. A null can come only from the calculator.
        double? traversingDistance = 0;

        // The null-conditional chain turns a null input or definition into a failed match instead
        // of an exception. The name must equal the linear-feeder constant exactly.
        if (input?.MechanicalSystemDefinition?.Name == CommonMechanicalSystemConstants.MechanicsTypeLinearFeeder)
        {
            traversingDistance = TraversingDistanceCalculator.GetTraversingDistance(input.LoadSegmentList);
        }

        return new CalculateTraversingDistanceResult(traversingDistance);
    }
}
