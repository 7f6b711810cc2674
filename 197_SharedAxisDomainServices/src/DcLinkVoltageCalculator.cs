/*
 * Derives a DC link voltage from the lower of the supply voltage and the undervoltage, fixed at
 * construction. Single-axis drives, voltages outside 380 to 690, and basic or unknown line modules
 * give NaN. Otherwise the line module picks a formula, and for active modules the regulation mode
 * picks it.
 */
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Axis.DomainServices;

public class DcLinkVoltageCalculator : IDcLinkVoltageCalculator
{
    public double VoltageForCalculation { get; }

    public DcLinkVoltageCalculator(double suplyVoltage, double underVoltage)
    {
        // Example: supply 400 and undervoltage 380 give 380.
        this.VoltageForCalculation = Math.Min(suplyVoltage, underVoltage);
    }

    public double CalculateDcLinkVoltage(
      AxisDriveType driveType,
      LineModule lineModule,
      AlmRegulationMode almRegulationMode)
    {
        if (driveType.IsSingleAxis())
            return double.NaN;
        return Compare.Double.IsLower(this.VoltageForCalculation, 380.0) || Compare.Double.IsGreater(this.VoltageForCalculation, 690.0) ? double.NaN : lineModule switch
        {
            LineModule.Active => this.CalculateActiveVoltage(almRegulationMode),
            LineModule.Smart => this.CalculateSmartVoltage(),
            LineModule.Basic => double.NaN,
            _ => double.NaN
        };
    }

    /// <summary>
    /// Example: 400 gives 1.35 × 400 = 540.
    /// </summary>
    private double CalculateSmartVoltage() => 1.35 * this.VoltageForCalculation;

    private double CalculateActiveVoltage(AlmRegulationMode almRegulationMode) => almRegulationMode switch
    {
        AlmRegulationMode.Active => this.CalculateActiveRegulated(),
        AlmRegulationMode.Smart => this.CalculateSmartVoltage(),
        AlmRegulationMode.Maximum => this.CalculateActiveMaxVoltage(),
        _ => throw new ArgumentException($"unknown value for {"almRegulationMode"}: {almRegulationMode}")
    };

    /// <summary>
    /// The bands are tested in order, so a value with 415 &lt; V ≤ 416 takes 625. Above 416 the
    /// result is 1.5 × V, capped at 720 up to 480 and at 1080 beyond: 460 gives min(720, 690) =
    /// 690, and 500 gives min(1080, 750) = 750.
    /// </summary>
    private double CalculateActiveRegulated()
    {
        if (Compare.Double.IsGreaterOrEqual(this.VoltageForCalculation, 380.0) && Compare.Double.IsLowerOrEqual(this.VoltageForCalculation, 400.0))
            return 600.0;
        if (Compare.Double.IsGreater(this.VoltageForCalculation, 400.0) && Compare.Double.IsLowerOrEqual(this.VoltageForCalculation, 416.0))
            return 625.0;
        return Compare.Double.IsGreater(this.VoltageForCalculation, 415.0) ? Math.Min(this.VoltageForCalculation <= 480.0 ? 720.0 : 1080.0, this.VoltageForCalculation * 1.5) : double.NaN;
    }

    private double CalculateActiveMaxVoltage() => this.VoltageForCalculation > 480.0 ? 1080.0 : 720.0;
}
