using DevicePropertiesHelper = Cyravex.Base.Prism.SelectionTool.Commands.Helpers.DevicePropertiesHelper;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using System.ComponentModel.Composition;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices;

/// <summary>
/// Converts a S7-1500 device from AutomationML to a SELTOOL object.
/// </summary>
[DeviceConverter(DeviceTypes.Controller.S1500)]
[PartCreationPolicy(CreationPolicy.NonShared)]
internal class S71500DeviceImportConverter : DefaultDeviceImportConverter
{
    /// <summary>
    /// Initializes a new instance of the <see cref="S71500DeviceImportConverter" /> class.
    /// </summary>
    /// <param name="localSolutionGraph">The local solution graph.</param>
    /// <param name="productService">The product service.</param>
    /// <param name="failsafeService">The failsafe service.</param>
    /// <param name="accessoryTypeService">The accessory service.</param>
    /// <param name="deviceFactoryService">The device factory service.</param>
    /// <param name="automationProject">The automation project.</param>
    /// <param name="deviceTypeId">The device type ID.</param>
    public S71500DeviceImportConverter(
        ISolutionGraph localSolutionGraph,
        IProductService productService,
        IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService,
        Aml.Apc.Common.Interface.IAutomationProject automationProject,
        string deviceTypeId) :
        base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    { }

    /// <summary>
    /// Adds racks with items.
    /// </summary>
    /// <param name="automationDevice">The automation device.</param>
    /// <param name="tstDevice">The TST device.</param>
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // create the accessories that are not assigned to a rack
        IEnumerable<IDeviceItem> accessories = CreateAccessoriesUnassignedToRack(automationDevice);

        // remove the accessories so that the base method works
        automationDevice.RemoveElements(accessories);
        // Accessories at device level have already been created and removed above, so the base
        // method only sees rack items.
        base.AddRackWithItems(automationDevice, tstDevice);

        // A redundant device has two racks; the one without modules is linked to the one with
        // modules as its redundancy partner.
        if (AutomationMlStructureHelper.IsHrDevice(automationDevice))
        {
            List<Rack> racks = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).ToList();
            Rack? rackWithoutModule = racks.FirstOrDefault(rack => !rack.GetPluggedModules(LocalSolutionGraph).Any());
            Rack? rackWithModule = racks.FirstOrDefault(rack => rack.GetPluggedModules(LocalSolutionGraph).Any());

            // Without both an empty and a populated rack no partner link is made, e.g. when both
            // racks carry modules.
            if (null != rackWithoutModule && null != rackWithModule)
            {
                Connection connection = new Connection { ConnectionType = "RedundancyPartner" };

                ConnectionHelper.Add(LocalSolutionGraph, connection, rackWithModule, rackWithoutModule);
            }
        }
    }

    /// <summary>
    /// Creates the accessories that are not assigned to a rack.
    /// </summary>
    /// <param name="automationDevice">The automation device.</param>
    private IEnumerable<IDeviceItem> CreateAccessoriesUnassignedToRack(IDevice automationDevice)
    {
        // Materialized with ToList so that the same list is both created here and later removed
        // from the device.
        List<IDeviceItem> accessories = automationDevice
           .Elements
           .OfType<IDeviceItem>()
           .Where(p => p.DeviceItemType == "Accessory")
           .ToList();

        // Every accessory element is returned for removal, even those skipped here for lacking an
        // article.
        foreach (IDeviceItem accessoryElement in accessories)
        {
            Article? article = TstStructureHelper.GetDeviceItemArticle(accessoryElement);

            if (null == article)
            {
                continue;
            }

            // uses different creation method
            CreateArticle(accessoryElement, article.Mlfb);
        }

        return accessories;
    }

    /// <summary>
    /// Convert device and its sub-components
    /// </summary>
    /// <param name="automationDevice"></param>
    /// <param name="tstProject"></param>
    public override void ConvertDevice(IDevice automationDevice, Project tstProject)
    {
        // The HR property is set only after the base conversion has run for the device.
        base.ConvertDevice(automationDevice, tstProject);

        if (AutomationMlStructureHelper.IsHrDevice(automationDevice))
        {
            // HR devices are only possible with S7-1500 devices
            DevicePropertiesHelper.SetHrProperty(DeviceFactory);
        }
    }

    /// <summary>
    /// Creates and plugs the device items.
    /// </summary>
    /// <param name="deviceItems">The device items.</param>
    /// <param name="device">The device.</param>
    /// <param name="rack">The rack.</param>
    protected override void CreateAndPlugDeviceItems(
        IEnumerable<IDeviceItem> deviceItems,
        Device device,
        Rack rack)
    {
        // Each item is plugged at its own position number as text; unlike the S7-1200 converter
        // there is no slot remapping.
        foreach (IDeviceItem deviceItemElement in deviceItems)
        {
            Article? item = TstStructureHelper.GetDeviceItemArticle(deviceItemElement);

            if (null == item)
            {
                continue;
            }

            // The CPU bundle order number is mapped before the article is created so that the TST
            // bundle is used.
            item = ReplaceCpuBundles(item);
            Article module = CreateArticle(rack, deviceItemElement.PositionNumber.ToString(), deviceItemElement, item.Mlfb);
            IEnumerable<ICommunicationInterface> interfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItemElement);

            BuildNetworkInterfacesAndPorts(device, interfaces, module);

            List<IDeviceItem> deviceItemSubItems = deviceItemElement.Elements.OfType<IDeviceItem>().ToList();
            if (deviceItemSubItems.Any())
            {
                // Sub-items are plugged as accessories of the module just created.
                CreateAndPlugAccessoryItems(deviceItemSubItems, module);
            }
        }
    }

    /// <summary>
    /// Replaces the TIA Portal CPU bundle with TST CPU bundle
    /// </summary>
    /// <param name="article"></param>
    private Article ReplaceCpuBundles(Article article)
    {
        // Changes the order number on the given article in place and returns that same instance.
        article.Mlfb = BundleDefinition.MapTiaPortalToTst(article.Mlfb);
        return article;
    }
}
