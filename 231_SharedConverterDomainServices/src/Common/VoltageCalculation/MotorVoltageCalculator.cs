using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using System;

namespace Shared.Converter.DomainServices.Common.VoltageCalculation;

/// <summary>
/// Responsible for determining the required motor voltages.
/// </summary>
public static class MotorVoltageCalculator
{
    /// <summary>
    /// Calculates the required voltages from the provided configuration data.
    /// </summary>
    /// <param name="permanentlyDivergentSupplyVoltage">Nominal terminal voltage of the motor. <br/>
    /// MDD-6C257 (Req. 1.1) </param>
    /// <returns>The calculated voltages using the config from the Configuration Engine.</returns>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public static CalculatedVoltages GetCalculatedMotorVoltages(SZDouble permanentlyDivergentSupplyVoltage, SZDouble referenceVoltage, SZDouble outputVoltage, SZDouble dcLinkVoltage, double lineVoltageWithSTF,
                                                                ConverterSeriesInfo converterSeriesInfo)
    {
        // The constructor throws ArgumentOutOfRangeException when the reference voltage is zero,
        // because every ratio divides by it.
        VoltageDataProviderUsingFcElectricalData dataProvider = new VoltageDataProviderUsingFcElectricalData(permanentlyDivergentSupplyVoltage.Value, referenceVoltage.Value, outputVoltage.Value, dcLinkVoltage.Value, lineVoltageWithSTF);

        // The terminal voltage with STF is null when the line voltage with STF is NaN.
        return new(dataProvider.GetTerminalVoltage(), dataProvider.GetTerminalVoltageWithSTF(), dataProvider.GetDcLinkVoltage(), converterSeriesInfo);
    }

    /// <summary>
    /// Calculates the required voltages from the provided configuration data.
    /// </summary>
    /// <param name="permanentlyDivergentSupplyVoltage">Nominal terminal voltage of the motor. <br/>
    /// MDD-6C257 (Req. 1.1) </param>
    /// <returns>The calculated voltages using the config from the Configuration Engine.</returns>
    public static CalculatedVoltages GetDefaultMotorVoltagesFromPermanentlyDivergentSupplyVoltage(SZDouble permanentlyDivergentSupplyVoltage)
    {
        // This path has no STF data, so the terminal voltage with STF is always null.
        IVoltageDataProvider dataProvider = new VoltageDataProviderSimple(permanentlyDivergentSupplyVoltage.Value);

        // The series info is a placeholder with id -1 and an empty name, because no converter
        // series is known here.
        return new(dataProvider.GetTerminalVoltage(), null, dataProvider.GetDcLinkVoltage(), new(-1, string.Empty));
    }

    /// <summary>
    /// Calculates the required terminal voltages from the provided DC link voltage (and DC link voltage with STF).
    /// </summary>
    public static CalculatedVoltages CalculateTerminalVoltageFromDcLinkVoltage(double dcLinkVoltage, double? dcLinkVoltageWithSTF, ConverterSeriesInfo seriesInfo)
    {
        // For an extra-low-voltage DC link, the terminal voltages equal the DC link voltage
        // without conversion.
        if (StandardSupplySystemExtensions.IsExtraLowVoltage(dcLinkVoltage))
        {
            return new(dcLinkVoltage, dcLinkVoltageWithSTF, dcLinkVoltage, seriesInfo);
        }
        // Otherwise the peak value is converted to RMS by dividing by the square root of 2, e.g.
        // 565.7 V gives 400 V. A null DC link voltage with STF stays null.
        return new(dcLinkVoltage / Math.Sqrt(2d), dcLinkVoltageWithSTF / Math.Sqrt(2d), dcLinkVoltage, seriesInfo);
    }
}
