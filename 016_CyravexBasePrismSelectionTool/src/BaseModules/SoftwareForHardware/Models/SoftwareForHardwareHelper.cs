/*
 * Decides, per device, which engineering or runtime software a configuration needs. It matches the
 * device type id against fixed type lists and, for some types, checks the device's articles in the
 * solution graph against product-service article groups. Each public check stands alone and
 * returns false for an unlisted type. Two private helpers scan the modules plugged in a device's
 * racks for a given group. CheckSiplusRic separately tests whether a software article's associated
 * device type matches the device.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.SoftwareForHardware.Core;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SoftwareForHardware.Models;

public static class SoftwareForHardwareHelper
{
    /// <summary>
    /// Check the conditions for a device require an odk software 
    /// </summary>
    public static bool CheckDeviceRequireOdkSoftware(Device device, ISolutionGraph solutionGraph, IProductService productService)
    {
        if (null == device)
        {
            return false;
        }

        // A case with a when guard that evaluates false falls through to default. So an ET200_SP
        // without an OpenController module, or an S7_1500 without a CpuOpenDevelopmentKit module,
        // returns false, while S7_1500_Software_Controller returns true with no module check.
        switch (device.DeviceTypeId)
        {
            case "S7_1500_Software_Controller":
            case "ET200_SP" when HasEt200SpOpenControllerPlugged(device, solutionGraph, productService):
            case "S7_1500" when HasS71500OdkCpuPlugged(device, solutionGraph, productService):
                return true;
            default:
                return false;
        }
    }

    public static bool CheckDeviceRequireRuntimeSoftware(Device device, ISolutionGraph graph, IProductService productService)
    {
        // With a null device the null-conditional yields null, the comparison is false and the
        // method returns false without throwing.
        if (device?.DeviceTypeId == "CommunicationProcessorPc")
        {
            var mlfb = device
                .GetArticlesUnpluggedWithOrderOnly<Article>(graph, true)
                .FirstOrDefault()
                ?.Mlfb;

            // Returns true unless the first unplugged article found with the order flag belongs to
            // the NoSimaticNetSoftware group.
            return !productService.IsMemberOfArticleGroup(mlfb, "NoSimaticNetSoftware");
        }

        return false;
    }

    public static bool CheckDeviceRequireStep7(Device device, string softwareDeviceType = "")
    {
        if (null == device)
        {
            return false;
        }

        // bool.TryParse leaves hLevel false when the property is missing or is not a boolean
        // string, so such an S7_400 takes the non-H branch below.
        var highlyAvailable = (string) device.GetProperty("HighlyAvailable.Cpu.S7_400H");
        _ = bool.TryParse(highlyAvailable, out var hLevel);
        
        switch (device.DeviceTypeId)
        {
            case "S7_1200":
            case "S7_300":
            case "S7_1500_Software_Controller":
            case "S7_1500_Drive_Controller":
                return true;
            case "S7_1500":
            case "S7_1200_G2":
                return softwareDeviceType != "STEP7V5";
            case "S7_400":
                // Example: an S7_400 whose property is "True" needs STEP7 unless the software type
                // is STEP7V18; otherwise it needs it unless the type is STEP7V5. With the default
                // empty softwareDeviceType, every listed case returns true.
                return hLevel ? softwareDeviceType != "STEP7V18" : softwareDeviceType != "STEP7V5";
            default:
                return false;
        }
    }

    public static bool CheckDeviceRequireWinCc(Device device)
    {
        if (null == device)
        {
            return false;
        }

        switch (device.DeviceTypeId)
        {
            case "BasicPanel":
            case "BasicPanel2nd":
            case "ComfortPanel":
            case "MobilePanel":
            case "MobilePanel2nd":
            case "UnifiedBasicPanel":
            case "UnifiedComfortPanel":
            case "UnifiedComfortPanelPro":
                return true;
            default:
                return false;
        }
    }

    private static bool HasEt200SpOpenControllerPlugged(Device device, ISolutionGraph solutionGraph, IProductService productService)
    {
        var modules = device.GetArticlesPluggedInRacks<Module>(solutionGraph).ToList();

        // An empty rack module list returns false before the product service is consulted.
        if (!modules.Any())
        {
            return false;
        }

        return modules.Any(m => productService.IsMemberOfArticleGroup(m.Mlfb, "OpenController"));
    }

    private static bool HasS71500OdkCpuPlugged(Device device, ISolutionGraph solutionGraph, IProductService productService)
    {
        var modules = device.GetArticlesPluggedInRacks<Module>(solutionGraph).ToList();

        if (!modules.Any())
        {
            return false;
        }

        return modules.Any(m => productService.IsMemberOfArticleGroup(m.Mlfb, "CpuOpenDevelopmentKit"));
    }

    public static bool CheckSiplusRic(Device device, SoftwareInfo softwareDeviceType, IProductService productService)
    {
        // With no article number there is nothing to compare, so any device passes.
        if (null == softwareDeviceType.Mlfb)
        {
            return true;
        }

        var hasRicDeviceType = productService.GetArticlePropertyValue(softwareDeviceType.Mlfb, "AssociatedDeviceType");

        return device.DeviceTypeId.As(Unit.String) == hasRicDeviceType;
    }
}
