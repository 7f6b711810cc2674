using Compare = Siemens.Sizer.Significance.Compare;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.Common.VoltageCalculation;

/// <summary>
/// No terminal voltage with STF as of 09.10.2023 -> STF not implemented
/// </summary>
public class VoltageDataProviderSimpleNoSmartMode : IVoltageDataProvider
{
    private readonly double _permanentDivergentSupplyVoltage;

    public VoltageDataProviderSimpleNoSmartMode(double permanentDivergentSupplyVoltage)
    {
        _permanentDivergentSupplyVoltage = permanentDivergentSupplyVoltage;
    }

    // MDD-6C257 (Req. 1.4)
    public double GetDcLinkVoltage()
    {
        // Only supplies from 380 V to 480 V inclusive are covered. Outside this range the method
        // returns 0, so callers must treat 0 as "not covered" rather than as a real voltage.
        if (Compare.Double.IsGreaterOrEqual(_permanentDivergentSupplyVoltage, 380) && Compare.Double.IsLowerOrEqual(_permanentDivergentSupplyVoltage, 480))
        {
            // Worked example: a 400 V supply gives 400 × 1.5 = 600 V DC link.
            return _permanentDivergentSupplyVoltage * 1.5;
        }
        // Voltage regions for these cases are defined in different table.
        return 0d;
    }

    // MDD-6C257 (Req. 1.5)
    public double GetTerminalVoltage()  
    {
        if (Compare.Double.IsGreaterOrEqual(_permanentDivergentSupplyVoltage, 380) && Compare.Double.IsLowerOrEqual(_permanentDivergentSupplyVoltage, 480))
        {
            // Worked example: a 400 V supply gives 400 × 0.95 = 380 V. Outside 380 V to 480 V the
            // result is 0.
            return _permanentDivergentSupplyVoltage * 0.95;
        }
        // Voltage regions for these cases are defined in different table.
        return 0d;
    }
}
