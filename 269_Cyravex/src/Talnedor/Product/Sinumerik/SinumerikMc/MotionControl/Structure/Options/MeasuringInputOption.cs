/*
 * Exposes the measuring-input count of the axes model as a configurable option. The count is read
 * from and written to AxesModelMc.MeasuringInputs. MotionControlAxisOption supplies the shared
 * option behaviour and also receives the accessor provider.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure.Options;

internal class MeasuringInputOption : MotionControlAxisOption
{
    public MeasuringInputOption(
        ILocalizationService localizationService,
        AxesModelMc model,
        Device device,
        ISinumerikMcDataProvider dataProvider,
        IMotionControlAccessorProvider motionControlAccessorProvider)
        : base(localizationService, model, device, dataProvider, motionControlAccessorProvider)
    {
    }

    protected override AxisType AxisType => AxisType.MeasuringInputAxis;

    protected override string DescriptionId => "MeasuringInputNumber.Description";

    protected override string HeaderId => "Sinumerik.MotionControl.MeasuringInput.Header";

    /// <summary>
    /// Resource figure handed to the base class for this option type. Measuring inputs use 40, the
    /// same as rotation axes.
    /// </summary>
    protected override int McResources => 40;

    protected override int GetValueFromModel()
    {
        return Model.MeasuringInputs;
    }

    /// <summary>
    /// Writes straight to the model with no range check in this method, so any bounding has to
    /// happen before this call.
    /// </summary>
    protected override void SetValueToModel(int value)
    {
        Model.MeasuringInputs = value;
    }
}
