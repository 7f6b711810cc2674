// Missing from the first commit: V100's Et200Al converter (V100's import names it), written from V110's against the APC 1.0 model.
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V100.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V100.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Import.Devices;

internal class Et200AlDeviceImportConverter(
    ISolutionGraph localSolutionGraph,
    IProductService productService,
    IFailsafeService failsafeService,
    IAccessoryTypeService accessoryTypeService,
    IDeviceFactoryService deviceFactoryService,
    IAutomationProject automationProject,
    string deviceTypeId)
    : DeviceImportConverterBase(localSolutionGraph,
        productService,
        failsafeService,
        accessoryTypeService,
        deviceFactoryService,
        automationProject,
        deviceTypeId)
{
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // The device's racks already exist but are unplugged; with none there is nowhere to plug
        // modules, so the import stops here.
        var racks = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph)
            .ToList();
        if (!racks.Any())
        {
            return;
        }

        var rackItems = automationDevice.Elements.OfType<IDeviceItem>()
            .ToList();
        Article? headModule = null;

        var interfaceModuleItem = GetInterfaceModuleItemFromRacks(rackItems);

        if (interfaceModuleItem is not null)
        {
            // headModule stays null when the head item has no article information, and then no
            // band gets a connection below.
            headModule = CreateAndPlugDeviceItems(interfaceModuleItem.Yield(), tstDevice, racks[0])
                .FirstOrDefault();
        }

        // Items at position 0 and type identifiers containing '#' are left out. The rest are
        // sorted by position and banded by integer division, e.g. position 5 gives key 0 and
        // position 20 gives key 1 (20/18).
        foreach (var group in rackItems.SelectMany(x => x.Elements.OfType<IDeviceItem>()
                                 .Where(y => y.PositionNumber is not 0 && !y.TypeIdentifier.Contains('#')))
                     .OrderBy(x => x.PositionNumber)
                     .GroupBy(it => it.PositionNumber / 18))
        {
            // The band key indexes the racks list, so each band needs a rack at that index.
            var rack = racks[group.Key];
            var createdArticles = CreateAndPlugDeviceItems(group,
                tstDevice,
                rack);

            if (!createdArticles.Any() || headModule is null)
            {
                continue;
            }

            // The connection is named by the band key and links the head module to the first
            // article created in that band.
            var connection = SolutionFactory.CreateEt200AlConnection(group.Key.ToString(), "0");
            GraphPropertiesHelper.SetBooleanProperty(connection, "AutoGenerate", true);
            ConnectionHelper.Add(LocalSolutionGraph, connection, headModule, createdArticles.First());
        }
    }

    /// <summary>
    /// Items without article information are skipped, so the returned list can be shorter than the
    /// input or empty; each other item's position becomes its slot name.
    /// </summary>
    private List<Article> CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        var createdArticles = new List<Article>();
        foreach (var deviceItem in deviceItems)
        {
            var articleInformation = TstStructureHelper.GetDeviceItemArticle(deviceItem);

            if (null == articleInformation)
            {
                continue;
            }

            // in et 200AL racks only specific positions are allowed, so the item position directly gives the slot name
            var position = deviceItem.PositionNumber;
            var tstModule = CreateArticle(rack,
                position.ToString(),
                deviceItem,
                articleInformation.Mlfb);

            var interfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);
            BuildNetworkInterfacesAndPorts(device, interfaces, tstModule);
            createdArticles.Add(tstModule);
        }
        return createdArticles;
    }

    private static IDeviceItem? GetInterfaceModuleItemFromRacks(IList<IDeviceItem> rackItems)
        => rackItems.SelectMany(it => it.Elements.OfType<IDeviceItem>()).FirstOrDefault(IsHeadModule);

    private static bool IsHeadModule(IDeviceItem item) => item.DeviceItemType == "HeadModule";
}
