/*
 * Lowers an undervoltage by a fluctuation percentage and, for smart line modules or smart
 * regulation, scales that result to a DC link voltage.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Axis.DomainServices;

public static class VoltageCalculatorForFluctuation
{
    public static double CalculateFluctuationVoltage(double undervoltage, int percent)
    {
        // The clamp limits percent to 0..15, so 380 at 20 percent gives 380 × 0.85 = 323.
        if (percent < 0)
            percent = 0;
        else if (percent > 15)
            percent = 15;
        double voltageFactor = (100 - percent) / 100.0;
        return undervoltage * voltageFactor;
    }

    public static double? CalculateDcLinkFluctuationVoltage(
      double fluctuationVoltage,
      AlmRegulationMode regulationMode,
      LineModule lineModule)
    {
        if (double.IsNaN(fluctuationVoltage) || double.IsInfinity(fluctuationVoltage))
            return new double?();
        // Example: 323 gives 1.3 × 323 = 419.9. Any other module and mode combination gives null.
        return lineModule == LineModule.Smart || regulationMode == AlmRegulationMode.Smart ? new double?(1.3 * fluctuationVoltage) : new double?();
    }
}
