/*
 * Base for axis options whose upper bound follows the remaining motion-control capacity: Max asks
 * the limits object for the space left, given the subclass's per-axis credit cost, the model and
 * the device, then adds the current Value.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure.Options
{
  internal abstract class MotionControlAxisOption : AxisOption
  {
    public override int Max
    {
      get
      {
        var spaceLeftForAxis = Limits.SpaceLeftForMotionControlAxis(CreditsPerAxis, Model, Device);
        // A negative remainder is floored at zero, so Max falls back to the current Value; e.g.
        // remainder 4 and Value 2 give Max 6, remainder -3 and Value 2 give 2.
        if (spaceLeftForAxis < 0)
          spaceLeftForAxis = 0;

        return spaceLeftForAxis + Value;
      }
    }

    protected MotionControlAxisOption(ILocalizationService localizationService, AxesModelOne model, Device device, ISinumerikOneDataProvider dataProvider, AxisLimits axisLimits) : base(localizationService, model, device, dataProvider, axisLimits)
    {
    }

    protected abstract int CreditsPerAxis { get; }
  }
}
