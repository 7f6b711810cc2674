/*
 * Implements IMechanicalCalculator with fixed results that ignore all inputs: CreateInputLoad
 * returns null, the anti-slip acceleration limit is 0, and torque is reported as not sinusoidal.
 */
using System.Collections.Generic;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;

namespace Shared.Load.DomainServices.MechanicalSystems.Calculators.LinearOutput;
public class SpindleWithLoadPointsCalculator : IMechanicalCalculator
{
    public LoadCycleData CreateInputLoad(LoadCycleData loadCycleData, IList<Gear> gearList, double? motorWeight, double? attractionForce)
    {
        return null;
    }
    public double GetAntiSlipAccelerationLimit()
    {
        return 0;
    }
    public bool IsTorqueSinusoidal()
    {
        return false;
    }
}
