/*
 * Offers the number of position axes as a motion-control axis option, with the count stored in
 * AxesModelMc.PositionAxes. MotionControlAxisOption supplies the rest of the option behaviour from
 * the axis type, text keys and resource figure declared here.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure.Options;

internal class PositionAxisOption : MotionControlAxisOption
{
    public PositionAxisOption(
        ILocalizationService localizationService,
        AxesModelMc model,
        Device device,
        ISinumerikMcDataProvider dataProvider,
        IMotionControlAccessorProvider motionControlAccessorProvider)
        : base(localizationService, model, device, dataProvider, motionControlAccessorProvider)
    {
    }

    protected override AxisType AxisType => AxisType.PositionAxis;

    protected override string DescriptionId => "PositionAxisNumber.Description";

    protected override string HeaderId => "Sinumerik.MotionControl.PositionAxis.Header";

    /// <summary>
    /// Position axes carry a resource figure of 80, twice that of rotation axes and measuring
    /// inputs.
    /// </summary>
    protected override int McResources => 80;

    protected override int GetValueFromModel()
    {
        return Model.PositionAxes;
    }

    /// <summary>
    /// Writes straight to the model with no range check in this method.
    /// </summary>
    protected override void SetValueToModel(int value)
    {
        Model.PositionAxes = value;
    }
}
