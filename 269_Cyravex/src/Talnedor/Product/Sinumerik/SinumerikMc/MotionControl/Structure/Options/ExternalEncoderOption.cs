/*
 * Sets up a motion-control axis option for external encoder axes, following the same pattern as
 * the cam track option. The constructor passes its services unchanged to MotionControlAxisOption.
 * The overrides supply the axis type, the description and header keys, a resource figure of 80,
 * and the model property ExternalEncoders that holds the count.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure.Options;

internal class ExternalEncoderOption : MotionControlAxisOption
{
    public ExternalEncoderOption(
        ILocalizationService localizationService, AxesModelMc model, Device device, ISinumerikMcDataProvider dataProvider,
        IMotionControlAccessorProvider motionControlAccessorProvider
    ) : base(localizationService, model, device, dataProvider, motionControlAccessorProvider
    )
    {
    }

    protected override AxisType AxisType => AxisType.ExternalEncoderAxis;
    protected override string DescriptionId => "ExternalEncoderNumber.Description";
    protected override string HeaderId => "Sinumerik.MotionControl.ExternalEncoder.Header";
    protected override int McResources => 80;

    protected override int GetValueFromModel() { return Model.ExternalEncoders; }

    /// <summary>
    /// Writes straight into the AxesModelMc passed at construction. No range check happens here, so
    /// whatever int the caller gives is stored and later read back by GetValueFromModel.
    /// </summary>
    protected override void SetValueToModel(int value) { Model.ExternalEncoders = value; }
}
