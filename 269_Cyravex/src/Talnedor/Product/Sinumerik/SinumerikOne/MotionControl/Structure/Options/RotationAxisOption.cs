/*
 * Lets the user set the number of PLC rotation axes and stores it in AxesModelOne.RotationAxes.
 * Each axis is counted at 40 credits, the lowest cost of the three PLC axis options. The header
 * shows the most such axes the device allows and how many are still available, and both figures
 * are computed from that cost when the option is created.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Rules;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure.Options;

internal class RotationAxisOption : MotionControlAxisOption
{
    /// <summary>
    /// Holds an empty array until the constructor body replaces it, which includes the time the
    /// base constructor runs.
    /// </summary>
    protected override object[] HeaderTextArgs { get; } = [];

    public RotationAxisOption(
        ILocalizationService localizationService, 
        AxesModelOne model, 
        Device device,
        ISinumerikOneDataProvider dataProvider,
        AxisLimits axisLimits,
        IPersistence persistence)
        : base(localizationService, model, device, dataProvider, axisLimits) {
        HeaderTextArgs = GetHeaderTextArgs(persistence);
    }

    protected override AxisType AxisType => AxisType.RotationAxis; 

    protected override string DescriptionId => "RotationAxisNumber.Description";
    
    protected override string HeaderId => "Sinumerik.MotionControl.RotationAxis.Header.SinumerikOne";
   
    /// <summary>
    /// Read by GetHeaderTextArgs during construction; this works because the override returns a
    /// constant rather than state that is set later.
    /// </summary>
    protected override int CreditsPerAxis => 40;

    protected override int GetValueFromModel()
        => Model.RotationAxes;

    protected override void SetValueToModel(int value)
        => Model.RotationAxes = value;
        
    /// <summary>
    /// Both counts take the 40-credit cost as input, and the available count is passed on without
    /// the zero clamp that the NC options apply.
    /// </summary>
    private object[] GetHeaderTextArgs(IPersistence persistence) {
        var device = persistence.WrappedDevice;
        return [device.GetMaxPlcS71500AxisCount(CreditsPerAxis), device.GetAvailablePlcS71500AxisCount(CreditsPerAxis)];
    }
}
