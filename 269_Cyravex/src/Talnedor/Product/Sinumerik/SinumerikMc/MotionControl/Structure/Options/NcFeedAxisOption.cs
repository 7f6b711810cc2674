/*
 * Maps the NC feed-axis count of the axes model to a selectable option. Its maximum is inherited
 * from NcAxisOption, so it follows the remaining configuration room computed through AxisLimits.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure.Options;

internal class NcFeedAxisOption : NcAxisOption
{
    public NcFeedAxisOption(
        ILocalizationService localizationService,
        AxesModelMc model,
        Device device,
        ISinumerikMcDataProvider dataProvider,
        AxisLimits axisLimits)
        : base(localizationService, model, device, dataProvider, axisLimits)
    {
    }

    /// <summary>
    /// The axis type is FeedAxis, while the description and header keys use the NcInterpolationAxis
    /// naming.
    /// </summary>
    protected override AxisType AxisType => AxisType.FeedAxis;

    protected override string DescriptionId => "NcInterpolationAxis.Description";

    protected override string HeaderId => "Sinumerik.MotionControl.NcInterpolationAxis.Header";


    protected override int GetValueFromModel()
    {
        return Model.NcFeedAxes;
    }

    /// <summary>
    /// Stores the value in Model.NcFeedAxes, the same property that GetValueFromModel reads back.
    /// </summary>
    protected override void SetValueToModel(int value)
    {
        Model.NcFeedAxes = value;
    }
}
