/*
 * Contract for building an input LoadCycleData from a load cycle, gears, optional motor weight and
 * attraction force, plus an anti-slip acceleration limit and a sinusoidal-torque flag.
 */
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using System.Collections.Generic;

namespace Shared.Load.DomainServices.MechanicalSystems.Calculators;

public interface IMechanicalCalculator
{
    LoadCycleData CreateInputLoad(LoadCycleData loadCycleData, IList<Gear> gearList, double? motorWeight, double? attractionForce);
    double GetAntiSlipAccelerationLimit();
    bool IsTorqueSinusoidal();
}
