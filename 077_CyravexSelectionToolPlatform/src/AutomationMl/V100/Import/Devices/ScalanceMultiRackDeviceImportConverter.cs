/*
 * Converts a multi-rack switch device from an AutomationML project into selection-tool articles,
 * reading only the first bay element of the device. AddRackWithItems passes that bay's device
 * items to CreateAndPlugDeviceItems with no rack, so each item becomes a top-level article. When
 * an article created this way is a Rack, CreateSfpModules sends the typed ports of its
 * communication interfaces back through CreateAndPlugDeviceItems with that rack. MapSlotPosition
 * then plugs those ports into named slots. Network interfaces and ports are built for every
 * article created.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V100.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V100.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Import.Devices;

internal class ScalanceMultiRackDeviceImportConverter : DeviceImportConverterBase
{
    public ScalanceMultiRackDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // Only the first element is treated as the bay; any further elements of the device are
        // never read.
        var bayItem = automationDevice.Elements.FirstOrDefault();

        if (bayItem is null)
        {
            return;
        }

        var deviceItems = bayItem.Elements.OfType<IDeviceItem>();

        CreateAndPlugDeviceItems(deviceItems, tstDevice, null);
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        foreach (var deviceItem in deviceItems)
        {
            var article = TstStructureHelper.GetDeviceItemArticle(deviceItem);

            if (article is null)
            {
                // Items with no resolvable article produce nothing, including no interfaces and no
                // nested modules.
                continue;
            }

            // Without a rack the raw position number is used as text; inside a rack it is
            // translated to a slot name.
            var positionNumber = rack is null ? deviceItem.PositionNumber.ToString() : MapSlotPosition(deviceItem.PositionNumber, rack);

            var rackArticle = rack is null ? CreateArticle(deviceItem, article.Mlfb) : CreateArticle(rack, positionNumber, deviceItem, article.Mlfb);

            var communicationInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);

            BuildNetworkInterfacesAndPorts(device, communicationInterfaces, rackArticle);

            // Recursion happens only when the article just created is a Rack; any other article
            // becomes null here and CreateSfpModules returns at once.
            CreateSfpModules(deviceItem, device, rackArticle as Rack);
        }
    }

    private string MapSlotPosition(int positionNumber, Article article)
    {
        // Position numbers are matched one lower against SlotPositionInRack: position 3 picks the
        // slot at rack position 2, and with no such slot the text "3" is returned instead.
        var slot = ((ISolutionGraph)LocalSolutionGraph).GetSlots(article).FirstOrDefault(x => x.SlotPositionInRack == positionNumber - 1);

        return slot?.Name ?? positionNumber.ToString();
    }

    private void CreateSfpModules(IDeviceItem moduleItem, Device device, Rack rack)
    {
        if (rack is null)
        {
            return;
        }

        foreach (var communicationInterface in moduleItem.Elements.OfType<ICommunicationInterface>())
        {
            // Ports whose TypeIdentifier is null or empty are not converted.
            var ports = communicationInterface.Elements.OfType<ICommunicationPort>().Where(p => !string.IsNullOrEmpty(((IDeviceItem)p).TypeIdentifier));
            CreateAndPlugDeviceItems(ports, device, rack);
        }
    }
}
