/*
 * Carries the result of discretizing a load: a validity flag, the discretized load and its
 * calculated points.
 */
using Shared.Load.DomainModel.LoadCycle.DomainObjects;

namespace Shared.Load.DomainServices.LoadCycle;
public class CalculateDiscretizeLoadResult
{
    public bool IsValid { get; set; }
    public DiscretizedLoad DiscretizedLoad { get; set; }
    public CalculatedLoadPoints CalculatedLoadPoints { get; set; }
}
