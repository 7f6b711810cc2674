/*
 * Exposes the solution graph's motion-capable controllers to plugin code and lists the axis types
 * each controller type supports. GetControllers runs every device of the graph through a motion
 * analyzer and wraps each match in a read-only accessor. GetSupportedAxisTypes applies the same
 * analyzer check to one accessor's underlying device, then picks a fixed axis list by the exact
 * device type id. Both methods are iterators, so no work happens until the caller enumerates them.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Plugin;
using Cyravex.Plugin.MotionControl;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.PluginWrappers;

internal class PluginMotionControl : IMotionControl
{
    private readonly IGraphAccessorServices _graphAccessorServices;
    /// <summary>
    /// One analyzer per instance serves both methods, so the controller filter and the axis-type
    /// check use the same motion test.
    /// </summary>
    private readonly MotionControlDeviceAnalyzer _deviceAnalyzer;

    public PluginMotionControl(IGraphAccessorServices graphAccessorServices)
    {
        _graphAccessorServices = graphAccessorServices;
        _deviceAnalyzer = new MotionControlDeviceAnalyzer();
    }

    public IEnumerable<IReadOnlyDevice> GetControllers()
    {
        // The sequence is lazy: the solution graph is read on each enumeration, not when this method
        // is called.
        foreach (Device device in _graphAccessorServices.SolutionGraph.GetIdentifiables<Device>())
        {
            if (!_deviceAnalyzer.IsMotionEnabled(device))
            {
                continue;
            }
            // A new accessor is created for each match on each enumeration, so enumerating twice
            // gives distinct wrapper objects for the same device.
            yield return new ReadOnlyDeviceAccessor(_graphAccessorServices, device);
        }
    }

    public IEnumerable<AxisType> GetSupportedAxisTypes(IReadOnlyDevice device)
    {
        // This runs on enumeration, not on call. A device that is not motion enabled yields an
        // empty sequence, the same result as an unknown device type.
        if (!_deviceAnalyzer.IsMotionEnabled(device.GetDevice()))
        {
            yield break;
        }
        // The id is matched by exact, case-sensitive string comparison. An id with no case falls
        // through the switch and yields nothing.
        switch (device.DeviceType.DeviceTypeId)
        {
            // These four ids share one list of fourteen axis types, returned in the order written.
            case "ET200_SP":
            case "S7_1500":
            case "ET200_PRO":
            case "S7_1500_Drive_Controller":
                yield return AxisType.PositioningAxisWithoutExtractor;
                yield return AxisType.PositioningAxisWithExtractor;
                yield return AxisType.PositioningAxisWithGantry;
                yield return AxisType.PositioningAxisWithCrane;
                yield return AxisType.DisabledAxis;
                yield return AxisType.SynchronousAxisWithoutExtractor;
                yield return AxisType.SynchronousAxisWithExtractor;
                yield return AxisType.SpindleWithoutExtractorControlledFromOnboard;
                yield return AxisType.SpindleWithExtractorControlledFromOnboard;
                yield return AxisType.SpindleWithGantryControlledFromOnboard;
                yield return AxisType.SpindleWithCraneControlledFromOnboard;
                yield return AxisType.Synchronous360AxisWithoutExtractorControlledFromOnboard;
                yield return AxisType.Synchronous360AxisWithExtractorControlledFromOnboard;
                yield return AxisType.LiftTechnologyAxis;
                break;
            // Each remaining case has its own list, and the order differs between cases. For
            // example, this case yields four values and the next yields five, and the two lists
            // start with different axis types.
            case "Sinumerik808DAdvanced":
                yield return AxisType.SinumerikMachineAxis_New;
                yield return AxisType.SinumerikMachineAxis;
                yield return AxisType.SinumerikNcAxisWithoutControllerConnection;
                yield return AxisType.SinumerikNcAxis;
                break;
            case "SinumerikMc":
                yield return AxisType.SinumerikMachineAxis;
                yield return AxisType.SinumerikNcAxis;
                yield return AxisType.PositioningAxisWithoutExtractor;
                yield return AxisType.PositioningAxisWithExtractor;
                yield return AxisType.PositioningAxisWithGantry;
                break;
            case "SinumerikOne":
                yield return AxisType.SinumerikNcAxis;
                yield return AxisType.SinumerikMachineAxis;
                yield return AxisType.SinumerikMachineAxis_New;
                yield return AxisType.SinumerikMachineAxis_New_Gantry;
                yield return AxisType.SinumerikNcAxisWithoutControllerConnection;
                yield return AxisType.PositioningAxisWithoutExtractor;
                yield return AxisType.PositioningAxisWithExtractor;
                yield return AxisType.PositioningAxisWithGantry;
                break;
            case "Sinumerik828D":
                yield return AxisType.SinumerikNcAxis;
                yield return AxisType.SinumerikMachineAxis;
                yield return AxisType.SinumerikMachineAxis_New;
                yield return AxisType.SinumerikMachineAxis_New_Gantry;
                break;
        }
    }
}
