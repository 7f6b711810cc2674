// Sinumerik rule (missing from the first commit): the S7-1500 PLC axes of a SINUMERIK ONE, configured and connected, use
// more motion-control credits than its controller offers.
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal sealed class MotionControlCreditsExceededRule : MaximumExceededRuleBase
{
    protected override ConfigurationLimits Kind => ConfigurationLimits.MotionControlCredits;

    protected override bool IsExceeded(ISinumerikDevice device) =>
        new AxisCreditsLimits(device).UsedMotionControlCredits() > device.GetMaxAxisMotionControlCredits();
}
