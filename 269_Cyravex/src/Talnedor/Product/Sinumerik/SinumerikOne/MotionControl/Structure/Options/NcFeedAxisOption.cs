/*
 * Lets the user set the number of NC feed axes and stores it in AxesModelOne.NcFeedAxes. The text
 * ids label them as interpolation axes. The header arguments are computed once, at construction,
 * from the persisted device, so later device changes are not reflected in this instance.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure.Options;

internal class NcFeedAxisOption : NcAxisOption
{
    /// <summary>
    /// Holds an empty array until the constructor body replaces it, which includes the time the
    /// base constructor runs.
    /// </summary>
    protected override object[] HeaderTextArgs { get; } = [];


    public NcFeedAxisOption(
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
    /// Uses the maximum interpolation axis count, unlike the positioning count of the position and
    /// auxiliary spindle options; a calculated available count of -1 is shown as 0.
    /// </summary>
    private static object[] GetHeaderTextArgs(IPersistence persistence)
        => [persistence.WrappedDevice.GetMaxInterpolationAxisCount(), Math.Max(0, persistence.WrappedDevice.CalculateAvailableNcAxesAndSpindlesCount())];

    protected override AxisType AxisType => AxisType.FeedAxis; 

    protected override string DescriptionId => "NcInterpolationAxis.Description";

    protected override string HeaderId => "Sinumerik.MotionControl.SinumerikOne.NcInterpolationAxis.Header";

    protected override int GetValueFromModel()
        => Model.NcFeedAxes;

    protected override void SetValueToModel(int value)
        => Model.NcFeedAxes = value;
}
