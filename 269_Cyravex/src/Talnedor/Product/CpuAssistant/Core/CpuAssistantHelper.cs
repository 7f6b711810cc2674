/*
 * Classifies the devices of a solution graph by three tests: whether their device type supports
 * motion control, whether motion control is enabled, and whether failsafe is active. The motion
 * tests go to an injected analyzer, while the failsafe test reads the device's own property. Each
 * Get method filters every Device in the graph with the matching predicate. The filtering is lazy,
 * so the result reflects the graph when it is enumerated.
 */
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core;
using System.Collections.Generic;
using System.Linq;

public class CpuAssistantHelper : ICpuAssistantHelper
{
    private readonly IMotionControlDeviceAnalyzer _motionControlDeviceAnalyzer;

    public CpuAssistantHelper(IMotionControlDeviceAnalyzer motionControlDeviceAnalyzer)
    {
        _motionControlDeviceAnalyzer = motionControlDeviceAnalyzer;
    }

    /// <summary>
    /// The parameterless form builds its own MotionControlDeviceAnalyzer, which is how
    /// CpuAssistantRulesProvider creates this helper.
    /// </summary>
    public CpuAssistantHelper() : this(new MotionControlDeviceAnalyzer())
    {
    }

    public bool IsFailsafeActive(Device device)
    {
        return device.GetProperty("Failsafe").IsTruthy();
    }

    public bool IsMotionControlActive(Device device)
    {
        return (null != device) && (_motionControlDeviceAnalyzer.IsMotionEnabled(device));
    }

    /// <summary>
    /// Checks only the device type against the analyzer's controller types, so a device can support
    /// motion control without having it enabled.
    /// </summary>
    public bool SupportMotionControl(Device device)
    {
        return (null != device) && (_motionControlDeviceAnalyzer.ControllerDeviceTypes.Contains(device.DeviceTypeId));
    }

    public IEnumerable<Device> GetMotionControlDevices(ISolutionGraph solutionGraph)
    {
        return solutionGraph.GetIdentifiables<Device>().Where(SupportMotionControl);
    }

    public IEnumerable<Device> GetActiveMotionControlDevices(ISolutionGraph solutionGraph)
    {
        return solutionGraph.GetIdentifiables<Device>().Where(IsMotionControlActive);
    }

    public IEnumerable<Device> GetActiveFailsafeDevices(ISolutionGraph solutionGraph)
    {
        return solutionGraph.GetIdentifiables<Device>().Where(IsFailsafeActive);
    }
}
