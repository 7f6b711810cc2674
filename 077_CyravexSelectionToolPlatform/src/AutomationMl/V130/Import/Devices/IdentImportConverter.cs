/*
 * Imports an identification device by turning the first device item under the first machine root
 * into a single article without a rack. That article's MLFB is replaced by the first catalog MLFB
 * that the helper filter matches against the imported one, and its interfaces and ports are then
 * built. Every step returns silently when a lookup yields nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices;

internal class IdentImportConverter : DeviceImportConverterBase
{
    public IdentImportConverter(
        ISolutionGraph localSolutionGraph, IProductService productService,
        IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService,
        IAutomationProject automationProject, string deviceTypeId)
        : base(
            localSolutionGraph, productService,
            failsafeService, accessoryTypeService,
            deviceFactoryService, automationProject, deviceTypeId)
    { }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        var machineRoot = automationDevice.Elements.FirstOrDefault();
        if (machineRoot == null)
        {
            return;
        }

        // Add Switch to device.
        var deviceItems = machineRoot.Elements.OfType<IDeviceItem>().ToList();
        // Materialized to a list before being handed on, where only its first element is read.
        CreateAndPlugDeviceItems(deviceItems, tstDevice);
    }

    private void CreateAndPlugDeviceItems(
        IEnumerable<IDeviceItem> deviceItems, Device device)
    {
        // Only the first device item is converted; any others under the machine root are ignored.
        var detDevice = deviceItems.FirstOrDefault();
        if (detDevice == null)
        {
            return;
        }

        var cape = TstStructureHelper.GetDeviceItemArticle(detDevice);
        if (null == cape)
        {
            return;
        }

        var bi = SearchFirstPossibleMlfb(cape);
        if (null == bi)
        {
            return;
        }

        // Created with the catalog MLFB, not the imported one, using the overload without a rack
        // or slot.
        var ie = CreateArticle(detDevice, bi.Mlfb);
        if (null == ie)
        {
            return;
        }

        var deviceItemInterfaces = TstStructureHelper.GetDeviceItemInterfaces(detDevice);
        BuildNetworkInterfacesAndPorts(device, deviceItemInterfaces, ie);
    }

    /// <summary>
    /// Returns the first possible MLFB of the given article. Returns null if no article is available on client
    /// </summary>
    /// <param name="article">article</param>
    /// <returns>Article with MLFB or null</returns>
    private Article? SearchFirstPossibleMlfb(IArticle article)
    {
        // Reads every MLFB in the edition-filtered catalog and keeps those that the helper filter
        // matches against the imported MLFB. The first match in the helper's order wins; null
        // means no match, and the import stops.
        var availableMlfbList = ProductService.GetAllMlfb(EditionsFilterMode.Use);
        var result = TstStructureHelper.FilterMlfbs(article.Mlfb, availableMlfbList).ToList();

        if (result.Any())
        {
            return new Article(result.First());
        }

        return null;
    }
}
