/*
 * Base for NC axis options, which hand every constructor argument to AxisOption and report a fixed
 * upper bound instead of one derived from credits.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure.Options
{
  internal abstract class NcAxisOption : AxisOption
  {
    protected NcAxisOption(ILocalizationService localizationService, AxesModelOne model, Device device, ISinumerikOneDataProvider dataProvider, AxisLimits axisLimits) : base(localizationService, model, device, dataProvider, axisLimits)
    {
    }

    /// <summary>
    /// Max is a constant that ignores the model, device, limits and current value.
    /// </summary>
    public override int Max { get { return 999999; }
    }
  }
}
