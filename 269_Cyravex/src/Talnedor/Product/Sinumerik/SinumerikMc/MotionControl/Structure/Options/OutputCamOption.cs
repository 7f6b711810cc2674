/*
 * Offers the number of output cams as a motion-control axis option, reading and writing
 * AxesModelMc.OutputCams. Bounds and presentation are left to MotionControlAxisOption, which
 * receives the accessor provider and the resource figure below.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure.Options;

internal class OutputCamOption : MotionControlAxisOption
{
    public OutputCamOption(
        ILocalizationService localizationService,
        AxesModelMc model,
        Device device,
        ISinumerikMcDataProvider dataProvider,
        IMotionControlAccessorProvider motionControlAccessorProvider)
        : base(localizationService, model, device, dataProvider, motionControlAccessorProvider)
    {
    }

    /// <summary>
    /// The axis type is OutputCamAxisAxis as named in the enum, while the text keys use OutputCam.
    /// </summary>
    protected override AxisType AxisType => AxisType.OutputCamAxisAxis;

    protected override string DescriptionId => "OutputCam.Description";

    protected override string HeaderId => "Sinumerik.MotionControl.OutputCam.Header";

    /// <summary>
    /// The resource figure for output cams is 20, the smallest among these options.
    /// </summary>
    protected override int McResources => 20;

    protected override int GetValueFromModel()
    {
        return Model.OutputCams;
    }

    protected override void SetValueToModel(int value)
    {
        Model.OutputCams = value;
    }
}
