using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices;

/// <summary>
/// Class that holds methods to convert a AutoamtionDevice representing an ET200AL V130 device to a Tst device
/// </summary>
internal class Et200AlDeviceImportConverter : DeviceImportConverterBase
{
    /// <summary>
    /// Converstor for ET200AL device type
    /// </summary>
    /// <param name="localSolutionGraph"> LocalSolutionGraph</param>
    /// <param name="productService"> IProductService</param>
    /// <param name="failsafeService"> IFailsafeService</param>
    /// <param name="accessoryTypeService"> IAccessoryTypeService</param>
    /// <param name="deviceFactoryService"> IDeviceFactoryService</param>
    /// <param name="automationProject"> AutomationProject</param>
    /// <param name="deviceTypeId"> DeviceTypeId of the device to convert</param>
    public Et200AlDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService,
        IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) : base(
        localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService,
        automationProject, deviceTypeId)
    {
    }

    /// <summary>
    /// Places the head module on the first rack, then the remaining modules on racks chosen by
    /// position, and links each rack's first module to the head module.
    /// </summary>
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        var tstRacks = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph)
            .ToList();

        // Without an unplugged rack there is nowhere to plug, so nothing is imported.
        if (!tstRacks.Any())
            return;

        // not all device items here are below the rack
        var deviceItems = automationDevice
            .Elements.OfType<IDeviceItem>()
            .ToList();

        Article? interfaceModule = null;

        // because of AL and M we need to handle this differently
        var interfaceModuleItem = GetInterfaceModuleItemFromRacks(deviceItems);
        if (interfaceModuleItem is not null)
        {
            // The head module always goes on the first rack, whatever its position number.
            interfaceModule = CreateAndPlugDeviceItems(interfaceModuleItem.Yield(), tstDevice, tstRacks[0])
                .FirstOrDefault();
        }

        // Position 0 and type identifiers containing "#" are skipped. Grouping by position / 18
        // picks the rack, so positions 1 to 17 go to rack 0 and 18 to 35 to rack 1.
        foreach (var deviceItemsGroupedByRack in deviceItems
                     .SelectMany(x => x.Elements.OfType<IDeviceItem>()
                         .Where(y => y.PositionNumber != 0
                                     && !y.TypeIdentifier.Contains("#")))
                     .OrderBy(x => x.PositionNumber)
                     .GroupBy(it => it.PositionNumber / 18))
        {
            // Throws if the positions call for more racks than the device provides, e.g. position
            // 40 needs rack index 2.
            var rack = tstRacks[deviceItemsGroupedByRack.Key];

            var deviceItemsArticles =
                CreateAndPlugDeviceItems(deviceItemsGroupedByRack, tstDevice, rack);

            // A connection needs both ends, so a rack with no created articles, or a station with
            // no head module, gets none.
            if (!deviceItemsArticles.Any() || null == interfaceModule)
            {
                continue;
            }

            //add connection
            var connection = SolutionFactory.CreateEt200AlConnection(deviceItemsGroupedByRack.Key.ToString(), "0");
            // The rack index is the connection's first name part and "0" the second; the
            // connection is marked as generated rather than imported.
            connection.SetBooleanProperty("AutoGenerate", true);
            LocalSolutionGraph.Add(connection, interfaceModule, deviceItemsArticles.First());
        }
    }

    /// <summary>
    /// Creates and plugs device items
    /// </summary>
    /// <param name="deviceItems">Device items to created and plug</param>
    /// <param name="device">Device, where device items are plugged</param>
    /// <param name="rack">Rack, where device items are plugged</param>
    private List<Article> CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        // Items without a known article are skipped, so the result can be shorter than the input
        // or empty.
        List<Article> deviceItemsArticles = new();
        foreach (var deviceItem in deviceItems)
        {
            var tstArticle = deviceItem.GetDeviceItemArticle();
            if (null == tstArticle)
                continue;

            // The position number is used directly as the slot name, without zero padding.
            var slot = deviceItem.PositionNumber;
            var article = CreateArticle(rack, slot.ToString(), deviceItem, tstArticle.Mlfb);

            var deviceInterfaces = deviceItem.GetDeviceItemInterfaces();
            BuildNetworkInterfacesAndPorts(device, deviceInterfaces, article);
            deviceItemsArticles.Add(article);
        }

        return deviceItemsArticles;
    }

    /// <summary>
    /// Searches one level below each top item, because the head module sits beneath a rack item
    /// rather than at the top level.
    /// </summary>
    private static IDeviceItem? GetInterfaceModuleItemFromRacks(IList<IDeviceItem> rackItems)
    {
        return rackItems
            .SelectMany(it => it.Elements.OfType<IDeviceItem>())
            .FirstOrDefault(IsHeadModule);
    }

    private static bool IsHeadModule(IDeviceItem item)
    {
        return item.DeviceItemType == "HeadModule";
    }

}
