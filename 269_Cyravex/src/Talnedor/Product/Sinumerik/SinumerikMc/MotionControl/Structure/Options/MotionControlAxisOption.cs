/*
 * Base for axis options of a SinumerikMc device whose upper bound comes from the remaining
 * motion-control capacity. Each subclass supplies McResources. Max passes it, together with the
 * model and device, to the space-left check of an AxisLimits instance built from the accessor
 * provider.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure.Options;

internal abstract class MotionControlAxisOption : AxisOption
{
    protected abstract int McResources { get; }

    protected MotionControlAxisOption(
        ILocalizationService localizationService,
        AxesModelMc model,
        Device device,
        ISinumerikMcDataProvider dataProvider,
        IMotionControlAccessorProvider motionControlAccessorProvider)
        : base(localizationService, model, device, dataProvider, new AxisLimits(motionControlAccessorProvider))
    {
    }

    public override int Max
    {
        get
        {
            var spaceLeft =
                Limits.SpaceLeftForMotionControlAxis(McResources, Model, Device);

            // A negative space left is clamped to 0, so Max never falls below the current Value.
            // Example: space -2 with Value 3 gives 3, and space 4 with Value 3 gives 7.
            if (spaceLeft < 0)
            {
                spaceLeft = 0;
            }

            return spaceLeft + Value;
        }
    }
}
