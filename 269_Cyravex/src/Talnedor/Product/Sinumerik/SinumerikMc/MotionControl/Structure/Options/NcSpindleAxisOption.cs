/*
 * Maps the NC spindle count of the axes model to a selectable option. Like the feed-axis option it
 * derives from NcAxisOption, so its maximum follows the remaining configuration room computed by
 * AxisLimits.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure.Options;

internal class NcSpindleAxisOption : NcAxisOption
{
    public NcSpindleAxisOption(
        ILocalizationService localizationService,
        AxesModelMc model,
        Device device,
        ISinumerikMcDataProvider dataProvider,
        AxisLimits axisLimits)
        : base(localizationService, model, device, dataProvider, axisLimits)
    {
    }

    /// <summary>
    /// Spindles are reported under the NcSpindleAxis type and use the NcInterpolationSpindle text
    /// keys.
    /// </summary>
    protected override AxisType AxisType => AxisType.NcSpindleAxis;

    protected override string DescriptionId => "NcInterpolationSpindle.Description";

    protected override string HeaderId => "Sinumerik.MotionControl.NcInterpolationSpindle.Header";

    protected override int GetValueFromModel()
    {
        return Model.NcSpindles;
    }

    /// <summary>
    /// Writes to Model.NcSpindles, the property GetValueFromModel reads, so both directions use a
    /// single field.
    /// </summary>
    protected override void SetValueToModel(int value)
    {
        Model.NcSpindles = value;
    }
}
