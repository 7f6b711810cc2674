/*
 * Option for the drive-controlled axis count, stored in AxesModelMc.DriveControlledAxes and capped
 * at 256.
 */
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;
using MotionControlAxisType = Cyravex.Plugin.MotionControl.AxisType;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure.Options;

internal class DriveControlledAxisOption : AxisOption
{
    /// <summary>
    /// Creates its own AxisLimits from the accessor provider instead of receiving a shared one, so
    /// each instance checks limits independently.
    /// </summary>
    public DriveControlledAxisOption(ILocalizationService localizationService, AxesModelMc model, Device device,
        ISinumerikMcDataProvider dataProvider, IMotionControlAccessorProvider motionControlAccessorProvider)
        : base(localizationService, model, device, dataProvider, new AxisLimits(motionControlAccessorProvider))
    {
    }

    protected override MotionControlAxisType AxisType => MotionControlAxisType.DriveControlledAxisAxis;
    protected override string HeaderId => "Sinumerik.MotionControl.DriveControlledAxis.Header";
    /// <summary>
    /// Min stays at the inherited 0, so valid values are 0 to 256. This axis type carries no credit
    /// weight in AxisLimits.
    /// </summary>
    public override int Max => 256;

    protected override int GetValueFromModel()
    {
        return Model.DriveControlledAxes;
    }

    protected override void SetValueToModel(int value)
    {
        Model.DriveControlledAxes = value;
    }
}
