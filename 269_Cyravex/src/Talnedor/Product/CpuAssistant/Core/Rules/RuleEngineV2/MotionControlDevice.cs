/*
 * Presents a solution-graph Device to the rule engine as a motion control device. Counts and flags
 * are read from device properties, the motion control service and the product catalog. The plugged
 * CPU is wrapped through the solution adapter, and the memory card is reached through that CPU.
 * Cpu is rebuilt on every access and yields a NullCpu when nothing is plugged, so callers get an
 * object rather than null. Technology counts are only read or written for names in the known
 * technology list or the three extra property names. Equality and hashing rest on the wrapped
 * device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.MotionControl;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2;

internal class MotionControlDevice : IMotionControlDevice
{
    /// <summary>
    /// These device property names count as technology names alongside
    /// MotionControlTechnologyTypes.AllTechnologyTypes, so they can be read and written through the
    /// count methods.
    /// </summary>
    private static readonly IEnumerable<string> MotionControlProperties = new List<string>
    {
        "MotionTakt",
        "CommunicationLoad",
        "ObMainCycleRuntime"
    };

    private readonly Device _device;
    private readonly IMotionControlService _motionControlHelper;
    private readonly ISolutionGraph _graph;
    private readonly IProductService _productService;
    private readonly IMotionControlSolutionAdapter _solutionAdapter;

    public MotionControlDevice(Device device, IMotionControlService motionControlHelper, ISolutionGraph graph,
        IProductService productService, IMotionControlSolutionAdapter solutionAdapter)
    {
        _device = device;
        _motionControlHelper = motionControlHelper;
        _graph = graph;
        _productService = productService;
        _solutionAdapter = solutionAdapter;
    }

    /// <summary>
    /// Each access checks the graph again and creates a new wrapper, so the result follows the
    /// current plugging but is not cached.
    /// </summary>
    public ICpu Cpu
    {
        get
        {
            if (!HasPluggedCpu())
            {
                ICpu nullCpu = new NullCpu();
                return nullCpu;
            }

            return _solutionAdapter.CreateCpu(_motionControlHelper.PluggedCpu(_device, _productService, _graph));
        }
    }

    public Identifiable Identifiable => _device;

    public string DeviceTypeId => _device.DeviceTypeId;

    /// <summary>
    /// With no plugged CPU this yields NullCpu's null card.
    /// </summary>
    public IMemoryCard MemoryCard => Cpu.MemoryCard;

    public bool IsExtendedMotionControlActive => _motionControlHelper.IsExtendedMotionEnabled(_device);

    /// <summary>
    /// Unknown names return 0 without querying the service; for example "Foo" gives 0 even if the
    /// device has a property of that name.
    /// </summary>
    public int ConfiguredTechnologyCount(string technologyName)
    {
        if (!IsTechnologyType(technologyName))
        {
            return 0;
        }

        return TechnologyCount(technologyName);
    }

    public bool HasPluggedCpu()
    {
        return _motionControlHelper.IsCpuPlugged(_productService, _graph, _device);
    }

    public bool HasSafeKinematicsEnabled()
    {
        return _device.GetKeyValueAsBool("SimaticSafeKinematics");
    }

    public bool HasSafeKinematicsAccessories()
    {
        // The NullCpu check short-circuits before Cpu is built a second time to list accessories.
        return Cpu is not NullCpu && Cpu.Accessories().Any(a => IsMemberOfArticleGroupSafeKinematics(a.Mlfb));
    }

    public void SetDeviceProperty(string propertyName, object value)
    {
        _device.SetProperty(propertyName, value);
    }

    public bool IsCpuSafeKinematicsCapable()
    {
        return _productService.GetArticlePropertyValue(Cpu.Mlfb, "MotionControlSimaticSafeKinematics").IsTruthy();
    }

    /// <summary>
    /// A missing or unreadable MotionInterpreter property counts as 0 interpreters.
    /// </summary>
    public int NumberOfMotionInterpreters()
    {
        return _device.GetKeyValueAsInt("MotionInterpreter") ?? 0;
    }

    public int NumberOfKinematics()
    {
        return _motionControlHelper.TotalConfiguredKinematics(_device).AsInt();
    }

    private bool IsMemberOfArticleGroupSafeKinematics(string mlfb) =>
        _productService.IsMemberOfArticleGroup(mlfb, "SafeKinematics");

    public bool IsMotionInterpreterCapable()
    {
        // HasPluggedCpu is tested first so the catalog is only asked about a real CPU's article
        // number.
        return HasPluggedCpu() && _productService.GetArticlePropertyValue(Cpu.Mlfb, "MotionControlMotionInterpreter")
            .AsBool();
    }

    private int TechnologyCount(string technologyName)
    {
        return _motionControlHelper.ConfiguredAxis(_device, technologyName).AsInt();
    }

    /// <summary>
    /// Unknown names are ignored silently, so nothing outside the known list is written through
    /// this method.
    /// </summary>
    public void SetTechnologyCount(string technologyName, int count)
    {
        if (!IsTechnologyType(technologyName))
        {
            return;
        }

        _device.SetProperty(technologyName, count);
    }

    /// <summary>
    /// Scans the concatenated name lists on every call; the match is exact and case-sensitive.
    /// </summary>
    private static bool IsTechnologyType(string technologyName) =>
        MotionControlTechnologyTypes.AllTechnologyTypes.Concat(MotionControlProperties)
            .Any(tt => tt == technologyName);

    /// <summary>
    /// Two wrappers are equal only when both are MotionControlDevice instances over equal Device
    /// objects, which matches GetHashCode using the device's hash.
    /// </summary>
    public override bool Equals(object obj)
    {
        return obj is IBusinessObject other && Equals(other);
    }

    public override int GetHashCode()
    {
        return _device.GetHashCode();
    }

    public bool Equals(IBusinessObject other)
    {
        if (other == null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return other is MotionControlDevice device &&
               _device.Equals(device._device);
    }
}
