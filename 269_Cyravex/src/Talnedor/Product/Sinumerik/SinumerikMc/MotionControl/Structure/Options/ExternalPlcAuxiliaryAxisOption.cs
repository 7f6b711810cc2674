/*
 * Option for external PLC auxiliary axes, stored in AxesModelMc.ExternalPlcAuxiliaryAxes and
 * locked to 0.
 */
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;
using MotionControlAxisType = Cyravex.Plugin.MotionControl.AxisType;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure.Options;

internal class ExternalPlcAuxiliaryAxisOption : AxisOption
{
    public ExternalPlcAuxiliaryAxisOption(ILocalizationService localizationService, AxesModelMc model, Device device, ISinumerikMcDataProvider dataProvider, IMotionControlAccessorProvider motionControlAccessorProvider) : base(localizationService, model, device, dataProvider, new AxisLimits(motionControlAccessorProvider))
    {
    }

    /// <summary>
    /// AxisType still feeds the inherited ConnectedAxisCount, even though ValueProvidedExternally
    /// below ignores it.
    /// </summary>
    protected override MotionControlAxisType AxisType => MotionControlAxisType.ExternalPlcAuxiliaryAxis;

    /// <summary>
    /// Disabled, unlike the base default, so the user cannot edit it.
    /// </summary>
    public override bool Enabled => false;

    protected override string FooterId => "Sinumerik.MotionControl.ExternalPlcAuxiliaryAxis.Footer";
    protected override string HeaderId => "Sinumerik.MotionControl.ExternalPlcAuxiliaryAxis.Header";

    /// <summary>
    /// With the inherited Min of 0, the only value in range is 0.
    /// </summary>
    public override int Max => 0;

    /// <summary>
    /// Overrides the base check, so connected axes of this type never mark the value as external.
    /// </summary>
    public override bool ValueProvidedExternally => false;

    protected override int GetValueFromModel()
    {
        return Model.ExternalPlcAuxiliaryAxes;
    }

    protected override void SetValueToModel(int value)
    {
        Model.ExternalPlcAuxiliaryAxes = value;
    }
}
