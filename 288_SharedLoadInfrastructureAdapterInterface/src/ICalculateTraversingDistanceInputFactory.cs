using Shared.Load.ApplicationServices.Common.SS_CalculateTraversingDistance;

namespace Shared.Load.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Builds the input of the traversing-distance calculation for an axis; null when there is no such axis id.
/// </summary>
public interface ICalculateTraversingDistanceInputFactory
{
    CalculateTraversingDistanceInput Create(string axisId);
}
