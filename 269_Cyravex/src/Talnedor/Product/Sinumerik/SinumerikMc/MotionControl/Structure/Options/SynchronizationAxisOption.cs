/*
 * Offers the number of synchronization axes as a motion-control axis option, backed by
 * AxesModelMc.SynchronizationAxes. MotionControlAxisOption receives the axis type, text keys and
 * resource figure declared here, along with the accessor provider.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure.Options;

internal class SynchronizationAxisOption : MotionControlAxisOption
{
    public SynchronizationAxisOption(
        ILocalizationService localizationService,
        AxesModelMc model,
        Device device,
        ISinumerikMcDataProvider dataProvider,
        IMotionControlAccessorProvider motionControlAccessorProvider)
        : base(localizationService, model, device, dataProvider, motionControlAccessorProvider)
    {
    }

    /// <summary>
    /// The enum member is SynchronizingAxisAxis, while the text keys use SynchronizationAxis.
    /// </summary>
    protected override AxisType AxisType => AxisType.SynchronizingAxisAxis;

    protected override string DescriptionId => "SynchronizationAxisNumber.Description";

    protected override string HeaderId => "Sinumerik.MotionControl.SynchronizationAxis.Header";

    /// <summary>
    /// At 160 this is the largest resource figure among these options, eight times the output-cam
    /// value.
    /// </summary>
    protected override int McResources => 160;

    protected override int GetValueFromModel()
    {
        return Model.SynchronizationAxes;
    }

    /// <summary>
    /// Writes directly to the model, and no bounds are checked in this method.
    /// </summary>
    protected override void SetValueToModel(int value)
    {
        Model.SynchronizationAxes = value;
    }
}
