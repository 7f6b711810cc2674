/*
 * Scales a supply voltage by a product's electrical data. Each result is the input voltage times
 * the ratio of a catalog voltage to the catalog reference voltage. MotorVoltageCalculator
 * constructs it and reads all three values.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using Siemens.Sizer.Significance;
using System;

namespace Shared.Converter.DomainServices.Common.VoltageCalculation;

public class VoltageDataProviderUsingFcElectricalData : IVoltageDataProvider
{
    private readonly double _permanentDivergentSupplyVoltage;
    private readonly double _referenceVoltage;
    private readonly double _outputVoltage;
    private readonly double _dcLinkVoltage;
    private readonly double _lineVoltageWithSTF;

    public VoltageDataProviderUsingFcElectricalData(double permanentDivergentSupplyVoltage, double referenceVoltage, double outputVoltage, double dcLinkVoltage, double lineVoltageWithSTF)
    {
        // The reference voltage is the divisor in every getter, so a zero value is rejected here.
        if (Compare.Double.IsEqual(0, referenceVoltage))
        {
            throw new ArgumentOutOfRangeException(nameof(referenceVoltage));
        }
        _permanentDivergentSupplyVoltage = permanentDivergentSupplyVoltage;
        _referenceVoltage                = referenceVoltage;
        _outputVoltage                   = outputVoltage;
        _dcLinkVoltage                   = dcLinkVoltage;
        _lineVoltageWithSTF              = lineVoltageWithSTF;
    }

    // MDD-6C257 (Req. 1.6)
    public double GetDcLinkVoltage()
    {
        // For example, a supply of 480 with a DC-link voltage of 540 and a reference of 400 gives
        // 648.
        return _permanentDivergentSupplyVoltage * (_dcLinkVoltage / _referenceVoltage);
    }

    // MDD-6C257 (Req. 1.7)
    public double GetTerminalVoltage()  
    {
        // This is the same ratio scaling, using the catalog output voltage.
        return _permanentDivergentSupplyVoltage * (_outputVoltage / _referenceVoltage);
    }

    // MDD-6C254 (Req. 3.1.1.1)  
    public double? GetTerminalVoltageWithSTF()  
    {
        // NaN marks an absent supply-with-STF value, which is reported as null.
        if (double.IsNaN(_lineVoltageWithSTF))
        {
            return null;
        }
        // This is scaled by the same output-to-reference ratio as the terminal voltage.
        return _lineVoltageWithSTF * (_outputVoltage / _referenceVoltage);
    }
}
