/*
 * Offers the number of rotation axes as a motion-control axis option, reading and writing
 * AxesModelMc.RotationAxes. The axis type, text keys and resource figure are handed to
 * MotionControlAxisOption.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure.Options;

internal class RotationAxisOption : MotionControlAxisOption
{
    public RotationAxisOption(
        ILocalizationService localizationService,
        AxesModelMc model,
        Device device,
        ISinumerikMcDataProvider dataProvider,
        IMotionControlAccessorProvider motionControlAccessorProvider)
        : base(localizationService, model, device, dataProvider, motionControlAccessorProvider)
    {
    }

    /// <summary>
    /// Uses AxisType.RotationAxis, which the base class receives through this override.
    /// </summary>
    protected override AxisType AxisType => AxisType.RotationAxis;

    protected override string DescriptionId => "RotationAxisNumber.Description";

    protected override string HeaderId => "Sinumerik.MotionControl.RotationAxis.Header";

    /// <summary>
    /// The resource figure is 40, equal to measuring inputs and half that of position axes.
    /// </summary>
    protected override int McResources => 40;

    protected override int GetValueFromModel()
    {
        return Model.RotationAxes;
    }

    /// <summary>
    /// The value goes straight into Model.RotationAxes, the field GetValueFromModel returns.
    /// </summary>
    protected override void SetValueToModel(int value)
    {
        Model.RotationAxes = value;
    }
}
