using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Controller.S71500;

namespace Cyravex.Business.SelectionTool.Specific.IPC;

/// <summary>
/// Maps software controller option ids to IPC compatibility. The option-id constants double as keys
/// of the lookup tables below, so renaming one changes every table that uses it.
/// </summary>
public static class InvalidIpcMlfbsForSoftwareControllerHelper
{
    public const string Standard1507 = "SoftwareController.S71507.Standard";
    public const string Failsafe1507 = "SoftwareController.S71507.Failsafe";
    public const string Standard1508 = "SoftwareController.S71508.Standard";
    public const string Failsafe1508 = "SoftwareController.S71508.Failsafe";
    public const string Standard1508T = "SoftwareController.S71508T.Standard";
    public const string Failsafe1508T = "SoftwareController.S71508T.Failsafe";
    public const string Dvd = "SoftwareController.DeliveryType.DVD";
    public const string Download = "SoftwareController.DeliveryType.Download";
    public const string UpgradeDownload = "SoftwareController.DeliveryType.UpgradeDownload";


    /// <summary>
    /// Option ids listed here count as failsafe, and SoftwareControllerOptionIdFromMlfb uses this
    /// list to split the failsafe options from the standard ones.
    /// </summary>
    public static readonly List<string> Failsafes =
    [
        Failsafe1507, Failsafe1508, Failsafe1508T
    ];

    /// <summary>
    /// Standard and failsafe variants share one CPU code, so a CPU code alone names two options and
    /// the failsafe flag picks between them.
    /// </summary>
    public static readonly Dictionary<string, string> CpuTypeMapping = new()
    {
        { Standard1507, "1507S" },
        { Failsafe1507, "1507S" },
        { Standard1508, "1508S" },
        { Failsafe1508, "1508S" },
        { Standard1508T, "1508ST" },
        { Failsafe1508T, "1508ST" }
    };

    public static readonly Dictionary<string, string> DeliveryTypeMapping = new()
    {
        { Download, "Download" },
        { UpgradeDownload, "Upgrade Download" },
        { Dvd, "DVD" }
    };

    /// <summary>
    /// Returns all IPCs that are compatible with the given Softwarecontroller MLFB.
    /// Only IPCs that are known within the TST are returned.
    /// </summary>
    /// <param name="softwareControllerMlfb">
    /// A non-failsafe or failsafe Softwarecontroller MLFB.
    /// </param>
    /// <param name="productService">
    /// Service for fetching IPCs.
    /// </param>
    /// <returns>
    /// The IDs of the device types of all compatible IPCs.
    /// </returns>
    public static IEnumerable<string> GetCompatibleIpcs(string softwareControllerMlfb, IProductService productService) =>
        SoftwareControllerIpcMapper.Mappings
            .Where(m => m.SoftwareControllerMlfbs.Contains(softwareControllerMlfb))
            .SelectMany(m => m.FittingIpcs.Select(ipc => ipc.DeviceTypeId))
            .Where(id => IsKnownDeviceTypeInTst(productService, id));

    private static bool IsKnownDeviceTypeInTst(IProductService productService, string id) =>
        productService.GetDeviceFamily(id) != null;

    private static bool IsFailsafe(IProductService productService, string mlfb) =>
        productService.GetArticlePropertyValue(mlfb, "IsFailsafe").AsBool();

    /// <summary>
    /// Checks whether the given Device is executable
    /// depending in the Softwarecontroller.
    /// </summary>
    /// <param name="ipcDeviceType">
    /// The DeviceTypeId of the IPC.
    /// </param>
    /// <param name="ipcMlfb">
    /// The MLFB of the IPC.
    /// </param>
    /// <param name="softwareControllerMlfb">
    /// The Softwarecontroller MLFB.
    /// </param>
    public static bool IsIpcMlfbValid(string? ipcDeviceType, string? ipcMlfb, string softwareControllerMlfb) =>
        SoftwareControllerIpcMapper.Mappings
            .Where(m => m.SoftwareControllerMlfbs.Contains(softwareControllerMlfb))
            .Any(m => m.FittingIpcs.Where(i => i.DeviceTypeId == ipcDeviceType).Any(i => i.IsOk(ipcMlfb)));

    /// <summary>
    /// Returns the option name corresponding to the given Softwarecontroller MLFB if it's existing.
    /// </summary>
    /// <param name="softwareControllerMlfb">The Softwarecontroller MLFB</param>
    /// <param name="productService">Service for fetching article properties.</param>
    /// <returns>The option name corresponding to the MLFB if it's existing. Otherwise EMPTY</returns>
    public static string SoftwareControllerOptionIdFromMlfb(string softwareControllerMlfb, IProductService productService)
    {
        // A CPU property that is missing or unmapped matches no entry, and the method then returns
        // an empty string.
        var cpuMappingToExistingMlfb =
            CpuTypeMapping?.Where(t => t.Value == productService
                .GetArticlePropertyValue(softwareControllerMlfb, "SoftwareControllerCpu").AsString());

        // For example, a failsafe MLFB whose CPU is "1508S" gives Failsafe1508, and a non-failsafe
        // one gives Standard1508.
        var option = IsFailsafe(productService, softwareControllerMlfb)
            ? cpuMappingToExistingMlfb?.Where(t => Failsafes.Contains(t.Key)).ToList()
            : cpuMappingToExistingMlfb?.Where(t => !Failsafes.Contains(t.Key)).ToList();

        // Dictionary order decides which entry First() returns, but for each CPU code at most one
        // entry is left after the failsafe filter.
        if (option?.Any() ?? false)
            return option.First().Key;

        return string.Empty;
    }
}
