/*
 * Declares the per-axis cycle time and validity queries behind DC link load calculations. Each
 * axis's load and load points can be re-discretized to a common time step; CalculateCommonDeltaT
 * supplies that step and returns null when it has none.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel;

namespace Shared.DCLink.DomainServices.Interfaces;

public interface IMechanicalSystemDataForDcLink : ICloneable<IMechanicalSystemDataForDcLink>
{
    double GetActualCycleTime(string axisId);
    bool IsCycleTimeIdentical(string[] axisIds);
    (IDiscretizedLoad discretizedLoad, ICalculatedLoadPoints calculatedLoadPoints) ReDiscretizeLoadAndLoadPoints(string axisId, double commonDeltaT, LoadDistribution loadDistribution, (double? Acceleration, double? Jerk) motorValuesForLoadCalculation);
    double? CalculateCommonDeltaT(string[] axisIds);
    bool ValidMechanicalSystemDataExists();
    bool ValidLoadCycleDataExists();
    bool IsValidMechanicalSystem(string axisId);
    bool IsValidForParaxialCalculations(string axisId);
    double GetMinCycleTimeFromLoads();
    double GetMaxCycleTimeFromLoads();
}
