/*
 * Derives the DC-link and terminal voltages from one supply voltage using fixed factors.
 * Extra-low-voltage supplies are passed through unchanged.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System;

namespace Shared.Converter.DomainServices.Common.VoltageCalculation;

/// <summary>
/// No terminal voltage with STF as of 09.10.2023 -> STF not implemented
/// </summary>
public class VoltageDataProviderSimple : IVoltageDataProvider
{
    /// <summary>
    /// This single input drives both getters.
    /// </summary>
    private readonly double _permanentDivergentSupplyVoltage;

    public VoltageDataProviderSimple(double permanentDivergentSupplyVoltage)
    {
        _permanentDivergentSupplyVoltage = permanentDivergentSupplyVoltage;
    }

    // MDD-6C257 (Req. 1.2)
    public double GetDcLinkVoltage()
    {
        // An extra-low-voltage supply is used directly as the DC-link voltage.
        if (StandardSupplySystemExtensions.IsExtraLowVoltage(_permanentDivergentSupplyVoltage))
        {
            return _permanentDivergentSupplyVoltage;
        }
        // Otherwise the supply is scaled by 1.35, so 400 gives 540.
        return _permanentDivergentSupplyVoltage * 1.35;
    }

    // MDD-6C257 (Req. 1.3)
    public double GetTerminalVoltage()  
    {
        if (StandardSupplySystemExtensions.IsExtraLowVoltage(_permanentDivergentSupplyVoltage))
        {
            return _permanentDivergentSupplyVoltage;
        }
        // The terminal voltage is 95 percent of the supply, so 400 gives 380.
        return _permanentDivergentSupplyVoltage * 0.95;
    }
}
