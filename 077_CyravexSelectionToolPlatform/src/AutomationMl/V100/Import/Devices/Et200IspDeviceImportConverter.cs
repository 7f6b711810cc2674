/*
 * Imports an ET200iSP station from an AutomationML device into the selection-tool model.
 * AddRackWithItems takes the first element of the AML device and the first unplugged rack of the
 * target device, then passes the element's device items to CreateAndPlugDeviceItems. That method
 * first puts a fixed power-supply module on the rack's first slot. It then creates one article per
 * device item, in the slot whose name matches the item's position, and sets the article's network
 * interfaces, equipment identifier and default accessories.
 */
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V100.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Isp;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V100.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Import.Devices;

/// <summary>
/// Handles specific adaptions when reading ET200iSP.
/// </summary>
internal class Et200IspDeviceImportConverter : DeviceImportConverterBase
{
    public Et200IspDeviceImportConverter(
        ISolutionGraph localSolutionGraph,
        IProductService productService,
        IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService,
        IAutomationProject automationProject,
        string deviceTypeId) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

        #region Override

    private void AddDefaultPowerSupply(Slot slot)
    {
        // Add Powersupply first to ensure the Interface module is the first part that sits one the power supply
        Module powersupplyModule = SolutionFactory.CreateModule("6ES7138-7EA01-0AA0"); // By design first Slot in 5V internal power supply
        // The module is plugged into the given slot in LocalSolutionGraph first, and only then are
        // its network interfaces and ports filled from product data through ProductService.
        slot.Add(powersupplyModule, LocalSolutionGraph);
        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(powersupplyModule, LocalSolutionGraph, ProductService);
    }
        #endregion

        #region TST Rack Structure

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        var module = automationDevice.Elements.FirstOrDefault();
        if (module == null)
        {
            return; // Must not happen
        }

        // If the target device has no unplugged rack, there is nothing to plug into, so item
        // import stops without any message.
        var rack = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).FirstOrDefault();
        if (null == rack)
        {
            return;
        }

        var deviceItems = module.Elements.OfType<IDeviceItem>();
        CreateAndPlugDeviceItems(deviceItems, tstDevice, rack);
    }

        #endregion

        #region Device Item Translator

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        // The slots are materialised once, so each device item is matched against the same list.
        // First requires the rack to have at least one slot and throws InvalidOperationException
        // otherwise.
        List<Slot> slots = rack.GetSlots(LocalSolutionGraph).ToList();
        AddDefaultPowerSupply(slots.First()); // Power supply is always added, do not import from AML
        foreach (IDeviceItem deviceItem in deviceItems)
        {
            var slotPosition = deviceItem
                .PositionNumber;

            // The item is matched to an existing rack slot by this name, not by index.
            var slotName = TstStructureHelper.GetPreZeroFilledSlotName(slotPosition);

            var deviceItemArticle = deviceItem.GetDeviceItemArticle();
            if (null == deviceItemArticle)
            {
                continue;
            }

            // An item whose position has no matching slot on the rack is skipped; no slot is
            // created for it.
            var slot = slots.FirstOrDefault(s => s.Name == slotName);
            if (null == slot)
            {
                continue;
            }

            var article = CreateArticle(rack, slot.Name, deviceItem, deviceItemArticle.Mlfb);

            // For the IM 155-6 the BusAdapter has to be used as original InterfaceModule (BusAdapterModule) interface
            IEnumerable<ICommunicationInterface> interfaces = Helper.IsInterfaceModule(ProductService, article.Mlfb) ? ((ICommunicationInterface)deviceItem).Yield() : deviceItem.GetDeviceItemInterfaces();
            BuildNetworkInterfacesAndPorts(device, interfaces, article);
            SetEquipmentIdentifierFromDeviceItem(article, deviceItem);
            DeviceFactory.AddDefaultAccessories(article);
        }
    }

        #endregion
}
