/*
 * Lets the user set the number of NC spindles and stores it in AxesModelOne.NcSpindles. The text
 * ids label them as interpolation spindles. The header arguments are computed once, at
 * construction, from the persisted device, using the same counts as the feed axis option.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure;


namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure.Options;

internal class NcSpindleAxisOption : NcAxisOption
{
    public NcSpindleAxisOption(
        ILocalizationService localizationService, 
        AxesModelOne model, 
        Device device,
        ISinumerikOneDataProvider dataProvider,
        AxisLimits axisLimits,
        IPersistence persistence)
        : base(localizationService, model, device, dataProvider, axisLimits) {
        HeaderTextArgs = GetHeaderTextArgs(persistence);
    }

    /// <summary>
    /// Uses the maximum interpolation axis count, the same one the feed axis option shows; a
    /// calculated available count below zero is shown as 0.
    /// </summary>
    private static object[] GetHeaderTextArgs(IPersistence persistence)
        => [persistence.WrappedDevice.GetMaxInterpolationAxisCount(), Math.Max(0, persistence.WrappedDevice.CalculateAvailableNcAxesAndSpindlesCount())];

    protected override AxisType AxisType => AxisType.NcSpindleAxis; 

    protected override string DescriptionId => "NcInterpolationSpindle.Description";

    protected override string HeaderId => "Sinumerik.MotionControl.SinumerikOne.NcInterpolationSpindle.Header";

    /// <summary>
    /// Assigned only in the constructor body, after the base constructor has run.
    /// </summary>
    protected override object[] HeaderTextArgs { get; } 

    protected override int GetValueFromModel()
        => Model.NcSpindles;

    protected override void SetValueToModel(int value)
        => Model.NcSpindles = value;
}
