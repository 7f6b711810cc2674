/*
 * Disposable contract that turns gearbox and load descriptors plus an oil temperature into shaft
 * calculation results.
 */
using System;
using HydraCalc.DataModel;
using HydraShaftCalc;

namespace HydraCalc
{
    public interface IHydraShaftCalc : IDisposable
    {
        Hydra_ShaftCalcResults calcShaftData(Hydra_GearboxDescriptor gd, Hydra_LoadDescriptor load, double oilTemperature);
    }
}
