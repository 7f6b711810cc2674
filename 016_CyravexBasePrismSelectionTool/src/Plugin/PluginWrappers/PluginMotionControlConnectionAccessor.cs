/*
 * Adapts the plugin's connection accessor to the business-side axis-count interface. Each call
 * wraps the business device in a read-only accessor, delegates to the plugin, and turns any
 * exception from the plugin call into a logged zero.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Plugin.MotionControl;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.PluginWrappers;

internal class PluginMotionControlConnectionAccessor : IMotionControlAxisAccessor
{
    private readonly IMotionControlConnectionAccessor _accessor;

    private readonly IGraphAccessorServices _graphServices;

    internal PluginMotionControlConnectionAccessor(IGraphAccessorServices graphServices, IMotionControlConnectionAccessor accessor)
    {
        _graphServices = graphServices;
        _accessor = accessor;
    }

    public int GetConnectedAxesCount(Device device, string axisType)
    {
        var deviceAnalyzer = new MotionControlDeviceAnalyzer();

        // Devices without motion return 0 before the plugin is asked.
        if (!deviceAnalyzer.IsMotionEnabled(device))
        {
            return 0;
        }

        var deviceAccessor = new ReadOnlyDeviceAccessor(_graphServices, device);

        // The string conversion sits outside the try, so a failure here reaches the caller instead
        // of being logged.
        AxisType analyzerAxisType = AxisTypes.GetAxisType(axisType);
        try
        {
            return _accessor.GetConnectedAxesCount(deviceAccessor, analyzerAxisType);
        }
        catch (Exception e)
        {
            GLog.Error(this, e);
            return 0;
        }
    }

    public int GetAxesWithSafetyFlagsCount(Device device)
    {
        var deviceAccessor = new ReadOnlyDeviceAccessor(_graphServices, device);
        try
        {
            // Counts axes whose Flags value is non-zero; for example, flags 0, 4, 0 give 1. The
            // Count runs inside the try, so errors while enumerating the plugin's axes are caught
            // too.
            return _accessor.GetAxes(deviceAccessor).Count(axis => axis.Flags != 0);
        }
        catch (Exception e)
        {
            GLog.Error(this, e);
            return 0;;
        }
    }
}
