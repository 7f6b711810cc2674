/*
 * Checks how many more axes a device can take against two fixed budgets: 8 configuration slots for
 * NC axes and 2400 motion control credits. Each count adds the axes the accessor providers report
 * as connected to the device to the counts the user entered in the AxesModelMc. The option classes
 * and view models create an instance on demand and call the SpaceLeft methods. A negative result
 * means the budget is already exceeded.
 */
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;

using MotionControlAxisType = Cyravex.Plugin.MotionControl.AxisType;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure;

using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;

internal class AxisLimits
{
    /// <summary>
    /// Total credit budget. Each credit-weighted axis kind draws from it in
    /// UsedMotionControlCredits.
    /// </summary>
    private readonly int _maxMotionControlCredits;
    /// <summary>
    /// Number of NC feed, position, spindle and auxiliary spindle axes allowed together.
    /// </summary>
    private readonly int _maxConfigurationLimitsAxes;
    private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;

    public AxisLimits(IMotionControlAccessorProvider motionControlAccessorProvider)
    {
        _motionControlAccessorProvider = motionControlAccessorProvider;
        _maxMotionControlCredits = 2400;
        _maxConfigurationLimitsAxes = 8;
    }
    
    /// <summary>
    /// Sums the counts from every registered provider, so this returns 0 when there are no
    /// providers. AxisTypes.GetDevicePropertyKey turns the axis type into the key that the
    /// providers look up.
    /// </summary>
    public int GetConnectedAxisCount(MotionControlAxisType axisType, Device device)
    {
        var count = 0;
        
        foreach (var provider in _motionControlAccessorProvider.Providers)
        {
            count += provider.GetConnectedAxesCount(device, AxisTypes.GetDevicePropertyKey(axisType));
        }

        return count;
    }

    /// <summary>
    /// Example: 3 connected feed axes plus 2 feed axes and 1 spindle in the model use 6 slots,
    /// leaving 8 - 6 = 2.
    /// </summary>
    public int SpaceLeftForConfigurationLimit(AxesModelMc model, Device device)
    {
        var usedConfigurationLimits = UsedConfigurationLimits(model, device);
        
        return _maxConfigurationLimitsAxes - usedConfigurationLimits;
    }
    
    /// <summary>
    /// Converts the remaining credits into whole axes of the given cost. For example, 2400 - 2000 =
    /// 400 credits at 80 per axis leaves 5 axes. C# integer division truncates toward zero, so an
    /// overshoot of 30 credits gives 0 rather than -1. A creditsPerAxis of 0 throws
    /// DivideByZeroException.
    /// </summary>
    public int SpaceLeftForMotionControlAxis(int creditsPerAxis, AxesModelMc model, Device device)
    {
        var usedMotionControlCredits = UsedMotionControlCredits(model, device);

        return (_maxMotionControlCredits - usedMotionControlCredits) / creditsPerAxis;
    }
    
    /// <summary>
    /// Public so that NcAxisOptionViewModel can compare this total with purchased axis software.
    /// Each of the four NC kinds counts connected axes plus model axes one-for-one.
    /// </summary>
    public int UsedConfigurationLimits(AxesModelMc model, Device device)
    {
        var feedAxesCount = GetConnectedAxisCount(MotionControlAxisType.FeedAxis, device);
        var usedConfigurationLimits = feedAxesCount + model.NcFeedAxes;

        var positionAxesCount = GetConnectedAxisCount(MotionControlAxisType.NcPositionAxisAxis, device);
        usedConfigurationLimits += positionAxesCount + model.NcPositionAxes;

        var spindleAxesCount = GetConnectedAxisCount(MotionControlAxisType.NcSpindleAxis, device);
        usedConfigurationLimits += spindleAxesCount + model.NcSpindles;

        var auxiliarySpindleAxesCount = GetConnectedAxisCount(MotionControlAxisType.NcAuxiliarySpindleAxis, device);
        usedConfigurationLimits += auxiliarySpindleAxesCount + model.NcAuxiliarySpindles;

        return usedConfigurationLimits;
    }
    
    /// <summary>
    /// Weights per axis: rotation 40, position 80, synchronization 160, external encoder 80,
    /// measuring input 40, output cam 20, cam track 160. For example, 2 connected rotation axes
    /// plus 1 in the model cost 3 × 40 = 120.
    /// </summary>
    private int UsedMotionControlCredits(AxesModelMc model, Device device)
    {
        var rotationAxesCount = GetConnectedAxisCount(MotionControlAxisType.RotationAxis, device) * 40;
        var usedMotionControlCredits = rotationAxesCount + model.RotationAxes * 40;

        var positionAxesCount = GetConnectedAxisCount(MotionControlAxisType.PositionAxis, device) * 80;
        usedMotionControlCredits += positionAxesCount + model.PositionAxes * 80;

        var synchronizationAxesCount = GetConnectedAxisCount(MotionControlAxisType.SynchronizingAxisAxis, device) * 160;
        usedMotionControlCredits += synchronizationAxesCount + model.SynchronizationAxes * 160;

        var externalEncodersCount = GetConnectedAxisCount(MotionControlAxisType.ExternalEncoderAxis, device) * 80;
        usedMotionControlCredits += externalEncodersCount + model.ExternalEncoders * 80;

        var measuringInputsCount = GetConnectedAxisCount(MotionControlAxisType.MeasuringInputAxis, device) * 40;
        usedMotionControlCredits += measuringInputsCount + model.MeasuringInputs * 40;

        var outputCamsCount = GetConnectedAxisCount(MotionControlAxisType.OutputCamAxisAxis, device) * 20;
        usedMotionControlCredits += outputCamsCount + model.OutputCams * 20;

        var camTracksCount = GetConnectedAxisCount(MotionControlAxisType.CamTrackAxis, device) * 160;
        usedMotionControlCredits += camTracksCount + model.CamTracks * 160;

        return usedMotionControlCredits;
    }
}
