/*
 * Lets the user set the number of NC auxiliary spindles and stores it in
 * AxesModelOne.NcAuxiliarySpindles. The base NC axis option handles the input; this class supplies
 * the axis type, text ids and header arguments. The header arguments are computed once, at
 * construction, from the persisted device.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure.Options;

internal class NcAuxiliarySpindleAxisOption : NcAxisOption
{
    /// <summary>
    /// Holds an empty array until the constructor body replaces it, which includes the time the
    /// base constructor runs.
    /// </summary>
    protected override object[] HeaderTextArgs { get; } = [];


    public NcAuxiliarySpindleAxisOption(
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
    /// Shows the maximum positioning axis count and the available NC axes and spindles; Math.Max
    /// clamps the second at zero, so a calculated -2 is shown as 0.
    /// </summary>
    private static object[] GetHeaderTextArgs(IPersistence persistence)
        => [persistence.WrappedDevice.GetMaxPositioningAxisCount(), Math.Max(0, persistence.WrappedDevice.CalculateAvailableNcAxesAndSpindlesCount())];

    protected override AxisType AxisType => AxisType.NcAuxiliarySpindleAxis;

    protected override string DescriptionId => "NcAuxiliarySpindle.Description";

    protected override string HeaderId => "Sinumerik.MotionControl.SinumerikOne.NcAuxiliarySpindle.Header";

    protected override int GetValueFromModel()
        => Model.NcAuxiliarySpindles;

    protected override void SetValueToModel(int value)
        => Model.NcAuxiliarySpindles = value;
}
