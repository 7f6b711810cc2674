/*
 * Answers capability questions about CPU articles and devices by asking the product service about
 * article group membership and article properties, and by reading device properties. The
 * "Extended" checks build on the CpuTechnology group test, and the device checks look for the
 * first matching ordered module or accessory in the solution graph. Most article checks return
 * false for a null or empty order number before they call the product service.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using static Cyravex.Business.SelectionTool.Specific.MotionControl.MotionControlTechnologyTypes;

namespace Cyravex.Business.SelectionTool.Specific.MotionControl;
public class MotionControlDeviceAnalyzer : IMotionControlDeviceAnalyzer
{
    public bool IsArticleCpu(IProductService productService, string mlfb)
    {
        // A CPU is a member of either the Cpu group or the ImWithCpu group, so an interface module
        // that contains a CPU counts as a CPU here.
        return !string.IsNullOrEmpty(mlfb) && (productService.IsMemberOfArticleGroup(mlfb, "Cpu") || productService.IsMemberOfArticleGroup(mlfb, "ImWithCpu"));
    }

    public bool IsMotionControlCpu(IProductService productService, string mlfb)
    {
        return !string.IsNullOrEmpty(mlfb) && productService.IsMemberOfArticleGroup(mlfb, "MotionCapable");
    }

    public bool IsArticleExtendedCapable(IProductService productService, string mlfb)
    {
        return !string.IsNullOrEmpty(mlfb) && productService.IsMemberOfArticleGroup(mlfb, "CpuTechnology");
    }

    public bool IsArticleExtendedWithMoreThan4DCapable(IProductService productService, string mlfb)
    {
        // This check rests only on the property value and does not also require CpuTechnology
        // membership, unlike the two checks that follow.
        return !string.IsNullOrEmpty(mlfb) && productService.GetArticlePropertyValue(mlfb, "MotionControlKinematicsWith5OrMoreInterpolatingAxes").AsBool();
    }

    public bool IsArticleExtendedWithUserDefinedKinematicsCapable(IProductService productService, string mlfb)
    {
        // All three conditions must hold. For example, an article in CpuTechnology whose user
        // defined kinematics property is false gives false.
        return !string.IsNullOrEmpty(mlfb) && IsArticleExtendedCapable(productService, mlfb) && productService.GetArticlePropertyValue(mlfb, "MotionControlUserDefinedKinematics").AsBool();
    }

    public bool IsArticleExtendedWithSafeKinematicsCapable(IProductService productService, string mlfb)
    {
        return !string.IsNullOrEmpty(mlfb) && IsArticleExtendedCapable(productService, mlfb) && productService.GetArticlePropertyValue(mlfb, "MotionControlSimaticSafeKinematics").AsBool();
    }

    public bool IsCpuPlugged(IProductService productService, ISolutionGraph solutionGraph, Device device)
    {
        return PluggedCpu(device, productService, solutionGraph) != null;
    }

    public Module PluggedCpu(Device inDevice, IProductService productService, ISolutionGraph solutionGraph)
    {
        // Returns null when no ordered module is a CPU. IsCpuPlugged relies on that null to report
        // false.
        return inDevice.GetArticlesAllWithOrderOnly<Module>(solutionGraph).FirstOrDefault(mod => IsArticleCpu(productService, mod.Mlfb));
    }

    /// <summary>
    /// Each instance gets its own set, and the default string comparer makes lookups
    /// case-sensitive.
    /// </summary>
    public ISet<string> ControllerDeviceTypes { get; } = new HashSet<string>()
    {
        "S7_1500",
        "S7_1500_Drive_Controller",
        "ET200_SP",
        "ET200_PRO"
    };

    public bool IsMotionEnabled(Device device)
    {
        bool isEnabledOnDevice = device.GetProperty("MotionEnabled").IsTruthy();
        // If the MotionEnabled property is not truthy, four Sinumerik device types still count as
        // motion enabled. For example, a "SinumerikOne" device without the property gives true,
        // and any other type gives false.
        if (!isEnabledOnDevice)
        {
            return device.DeviceTypeId switch
            {
                "Sinumerik808DAdvanced" => true,
                "SinumerikMc" => true,
                "SinumerikOne" => true,
                "Sinumerik828D" => true,
                _ => false,
            };
        }
        return isEnabledOnDevice;
    }

    public bool IsExtendedMotionEnabled(Device device)
    {
        // A device without the SynchronizationFunctionality property yields a null level, and the
        // comparison then gives false.
        return SelectedMotionControlLevel(device) == "SynchronizationFunctionality.Absolute";
    }

    public bool IsFailsafeEnabled(Device device)
    {
        // A missing Failsafe key is treated as false and is not an error.
        if (!device.TryGetValue("Failsafe", out object outFailsafe))
        {
            return false;
        }
        return outFailsafe.IsTruthy();
    }

    public bool IsTechnologyCpuPlugged(IProductService productService, ISolutionGraph solutionGraph, Device device)
    {
        return device.GetArticlesAllWithOrderOnly<Module>(solutionGraph).FirstOrDefault(mod => IsArticleExtendedCapable(productService, mod.Mlfb)) != null;
    }

    public bool HasArticleMatchingMotionControlCapability(IProductService productService, string mlfb, string selectedMotionControlLevel)
    {
        if (!IsArticleCpu(productService, mlfb))
        {
            return false;
        }
        // Only the Absolute level needs a technology CPU. Any other level, including null, is
        // satisfied by any CPU. For example, a plain CPU with the level "Absolute" gives false.
        return selectedMotionControlLevel != "SynchronizationFunctionality.Absolute" || IsArticleExtendedCapable(productService, mlfb);
    }

    public string SelectedMotionControlLevel(Device device)
    {
        return device.GetProperty("SynchronizationFunctionality")?.ToString();
    }

    public Accessory GetPluggedMemoryCard(ISolutionGraph graph, IProductService productService, Device device)
    {
        // Returns the first ordered accessory in the MemoryCard group, or null if there is none.
        return device.GetArticlesAllWithOrderOnly<Accessory>(graph).FirstOrDefault(a => productService.IsMemberOfArticleGroup(a.Mlfb, "MemoryCard"));
    }
}
