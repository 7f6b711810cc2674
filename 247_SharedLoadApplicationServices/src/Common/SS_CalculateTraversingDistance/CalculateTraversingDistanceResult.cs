/*
 * Wraps the job's traversing distance, which is 0 for any mechanics other than a linear feeder.
 */
namespace Shared.Load.ApplicationServices.Common.SS_CalculateTraversingDistance;

public class CalculateTraversingDistanceResult
{
    public double? TraversingDistance { get; }

    public CalculateTraversingDistanceResult(double? traversingDistance)
    {
        TraversingDistance = traversingDistance;
    }
}
