/*
 * Shared base for the NC feed-axis and NC spindle options. It takes an AxisLimits object instead
 * of a motion-control accessor provider.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure.Options;

internal abstract class NcAxisOption : AxisOption
{
    protected NcAxisOption(
        ILocalizationService localizationService,
        AxesModelMc model,
        Device device,
        ISinumerikMcDataProvider dataProvider,
        AxisLimits axisLimits)
        : base(localizationService, model, device, dataProvider, axisLimits)
    {
    }

    /// <summary>
    /// Adds the option's current value to the room still left under the configuration limit. For
    /// example, 3 free slots and a current value of 2 give a Max of 5.
    /// </summary>
    public override int Max => Limits.SpaceLeftForConfigurationLimit(Model, Device) + Value;
}
