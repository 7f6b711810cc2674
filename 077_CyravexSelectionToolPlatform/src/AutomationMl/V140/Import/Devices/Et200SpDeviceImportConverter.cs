#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.Model;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Details;

#endregion

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;

/// <summary>
///     Import converter for device ET200SP.
/// </summary>
internal class Et200SpDeviceImportConverter : DeviceImportConverterBase
{
    #region Fields

    private const int WrongOpenControllerCpuPosition = 1;

    #endregion

    #region Constructors

    public Et200SpDeviceImportConverter(
        ISolutionGraph localSolutionGraph,
        IProductService productService,
        IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService,
        Aml.Apc.Common.Interface.IAutomationProject automationProject,
        string deviceTypeId)
        : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService,
            automationProject, deviceTypeId)
    {
    }

    #endregion

    #region Methods

    private void AddBusAdapterArticle(IDeviceItem headModuleDeviceItem, Article imModule)
    {
        var busAdapter = Et200SpBusAdapterParser.GetBusAdapter(headModuleDeviceItem).ToList();

        if (busAdapter.Any() == false)
        {
            return;
        }

        foreach (var busAdapterMlfb in busAdapter)
        {
            // BusAdapter is accessory of IM of article group "MLFB_DXT1"
            if (ProductService.CheckMlfbExists(imModule.Mlfb))
            {
                DeviceFactory.AddAccessories(imModule, busAdapterMlfb.Mlfb.Yield());
            }
            else // was not added by DeviceFactory => create accessory and add it to module as base unit.
            {
                var busAdapterAccessory = SolutionFactory.CreateAccessory(busAdapterMlfb.Mlfb);
                imModule.Add(busAdapterAccessory, LocalSolutionGraph);
            }
        }
    }

    /// <inheritdoc />
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        var elements = automationDevice.Elements.ToList();

        var rack = tstDevice
            .GetArticlesUnplugged<Rack>(LocalSolutionGraph)
            .FirstOrDefault();

        // Without an unplugged rack nothing is imported.
        if (null == rack)
        {
            return;
        }

        // Structure for open controller is different. There is a BundleModule which contains 
        // ONE device item -> CpuModule (HeadModule of Canopen interface) whitch is compared to an CpuModule[StepModule].
        // CpuModule contains a second device item -> HeadModule which is the headnodule of the Build-In-CanOpenInterface.
        var isOpenController = IsOpenController(automationDevice, tstDevice);

        if (isOpenController == false)
        {
            foreach (var element in elements)
            {
                // Special case. BundleModules are not counted as headmodules
                // subslots of BundleModule and Headmodule are all on the same slot
                var deviceItems = element.Elements.OfType<IDeviceItem>();
                CreateAndPlugDeviceItems(deviceItems, tstDevice, rack);
            }

            return;
        }

        // open controller use only one headnode
        var headNode = elements.OfType<IDeviceItem>().FirstOrDefault();

        if (headNode == null)
        {
            return;
        }

        // wrong XML data structure
        // removes padding slots
        CreateAndPlugDeviceItems(headNode.Yield(), tstDevice, rack, true);
        CreateAndPlugDeviceItems(headNode.Elements.OfType<IDeviceItem>(), tstDevice, rack, true);
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        CreateAndPlugDeviceItems(deviceItems, device, rack, false);
    }

    private void CreateAndPlugDeviceItems(
        IEnumerable<IDeviceItem> deviceItems,
        Device device,
        Rack rack,
        bool forOpenController)
    {
        // Materialized because the list is enumerated twice and indexed by SetRedundancy.
        var deviceItemsList = deviceItems as IList<IDeviceItem> ?? deviceItems.ToList();
        // Computed once over the whole list, because the slot shift depends on whether any sibling
        // is a CPU, not just the current item.
        var containsCpu = IncludesCpu(deviceItemsList);

        foreach (var deviceItem in deviceItemsList)
        {
            var article = deviceItem.GetDeviceItemArticle();

            if (null == article)
            {
                continue;
            }

            if (IsRedundancyModule(article))
            {
                SetRedundancy(device, deviceItem, deviceItemsList);
            }

            // Special case for E-STOP basic and extended units.
            // because we have two different Cpu Articles in tst for one Cpu (depends on the monitoring capability), 
            // we have to search both Mlfbs in TST to create the correct Cpu Article. 
            // earlier this was managed with two maps from TIA Portal to TST, 
            // but in AML it is not possible to make different maps from same value in AML (-> TIA Portal) to the same value in TST.
            if (Et200SpHelper.IsServerModule(article.Mlfb))
            {
                continue;
            }

            // MapTiaPortalToTst returns the input unchanged when nothing maps, so a
            // case-insensitive difference means a bundle mapping applied; that flag later limits
            // interfaces to the item itself.
            var matchedMlfb = BundleDefinition.MapTiaPortalToTst(article.Mlfb);
            var mlfbMatched = !matchedMlfb.Equals(article.Mlfb, StringComparison.InvariantCultureIgnoreCase);

            if (mlfbMatched)
            {
                article.Mlfb = matchedMlfb;
            }

            // Skip special open controller cpu device item, which is an extra device item in ET200SP open controller packages
            if (forOpenController && deviceItem.PositionNumber == WrongOpenControllerCpuPosition)
            {
                continue;
            }

            var position = GetSlotPosition(deviceItem, containsCpu, forOpenController);

            var mlfb = IntelligentLinkModules.ResolveWildcardMlfb(article.Mlfb);

            var deviceItemArticle = CreateArticle(rack, position.ToString(), deviceItem, mlfb);
            SetEquipmentIdentifierFromDeviceItem(deviceItemArticle, deviceItem);

            if (IsHeadModule(deviceItem))
            {
                AddBusAdapterArticle(deviceItem, deviceItemArticle);
            }
            else
            {
                // A non-Module article gives null here, and that null is passed on to
                // AddAccessory.
                AddBaseUnitToArticle(deviceItemArticle as Module, deviceItem);
            }

            var interfaces = GetInterfaces(deviceItem, mlfbMatched)
                .Where(commInterface =>
                    commInterface.TypeName is not "CM DP Master/Slave");
            BuildNetworkInterfacesAndPorts(device, interfaces, deviceItemArticle);

            // This runs for every item, but it returns early unless this is an open controller or
            // the item is a CPU.
            PlugDpDeviceItem(device, rack, deviceItem, containsCpu, forOpenController);
        }
    }

    private static void SetRedundancy(Device device, IDeviceItem deviceItem, IList<IDeviceItem> deviceItemsList)
    {
        device.Properties["Redundancy"] = "True";

        // Fallback module workaround start
        // when TIA Portal redundancy modules are not support they get imported with nullable TypeIdentifier.
        // Therefor TypeIdentifier volume are taken over from original module.
        if (deviceItem.PositionNumber + 1 < deviceItemsList.Count)
        {
            var fallbackModule = deviceItemsList[deviceItem.PositionNumber + 1];

            if (IsRedundancyFallbackModule(fallbackModule))
            {
                // Clearing BuiltIn and copying the TypeIdentifier makes the empty placeholder
                // import as a copy of the redundancy module, since it carries no type of its own.
                fallbackModule.BuiltIn = false;
                fallbackModule.TypeIdentifier = deviceItem.TypeIdentifier;
            }
        }
    }

    private void AddBaseUnitToArticle(Module? module, Aml.Apc.Common.Interface.IModelBase deviceItem)
    {
        // The base unit is the first child with a TypeIdentifier; children without one are
        // skipped.
        var baseUnitDI = deviceItem.Elements.OfType<IDeviceItem>().FirstOrDefault(
            di => string.IsNullOrEmpty(di.TypeIdentifier) == false);

        if (baseUnitDI is null)
        {
            return;
        }

        var baseUnitArticle = baseUnitDI.GetDeviceItemAccessory();

        // Only base units in a current edition and in the "BaseUnit" group are attached; others
        // are dropped without notice.
        if (ProductService.CheckMlfbExists(baseUnitArticle.Mlfb, EditionsFilterMode.Use) &&
            ProductService.IsMemberOfArticleGroup(baseUnitArticle.Mlfb, "BaseUnit"))
        {
            LocalSolutionGraph.AddAccessory(module, baseUnitArticle);
        }
    }

    private static bool IsRedundancyFallbackModule(IDeviceItem deviceItem)
    {
        return deviceItem.BuiltIn
               && string.IsNullOrEmpty(deviceItem.TypeName)
               && string.IsNullOrEmpty(deviceItem.TypeIdentifier);
    }

    private bool IsRedundancyModule(Article article)
    {
        return ProductService.IsMemberOfArticleGroup(
            article.Mlfb,
            "Redundant");
    }

    private IEnumerable<ICommunicationInterface> GetInterfaces(IDeviceItem deviceItem, bool isSpecialBundle)
    {
        // With no bundle match, all interfaces of the item are used; with a match, only the item
        // itself when it is an interface.
        if (isSpecialBundle == false)
        {
            foreach (var commInterface in deviceItem.GetDeviceItemInterfaces())
            {
                yield return commInterface;
            }
        }
        else
        {
            if (deviceItem is ICommunicationInterface commInterface)
            {
                yield return commInterface;
            }
        }
    }

    private static int GetSlotPosition(IDeviceItem deviceItem, bool containsCpu, bool forOpenController)
    {
        // The DP interface always goes to slot 1, whatever position number it carries.
        if (deviceItem.TypeName is "CM DP Master/Slave")
        {
            return 1;
        }

        var intPosition = System.Convert.ToInt32(deviceItem.PositionNumber);
        // The CPU occupies slot 0 in the source data, so positions shift down by one when a CPU is
        // present or for open controllers; e.g. position 3 becomes slot 2.
        intPosition = (containsCpu || forOpenController) ? intPosition - 1 : intPosition;
        if (forOpenController && intPosition >= 1000)
        {
            // Open controller bundle items carry a 1000 offset; after the shift, position 1004
            // becomes 1003 and then slot 3.
            intPosition -= 1000; // 1000 = Virtual slot from bundle
        }

        // Negative slots are clamped to 0, so a CPU at position 0 lands on slot 0 rather than -1.
        if (intPosition < 0)
        {
            intPosition = 0;
        }

        return intPosition;
    }

    private static bool IncludesCpu(IEnumerable<IDeviceItem> deviceItems)
    {
        return deviceItems.Any(IsCpuDeviceItem);
    }

    private static bool IsHeadModule(IDeviceItem deviceItem)
    {
        var isCpu = IsCpuDeviceItem(deviceItem);
        var isIm = IsImDeviceItem(deviceItem);

        return isCpu || isIm;
    }

    private static bool IsImDeviceItem(IDeviceItem deviceItem)
    {
        if (string.IsNullOrEmpty(deviceItem.DeviceItemType))
        {
            return false;
        }

        // IM detection relies only on the DeviceItemType string, compared case-sensitively.
        return deviceItem.DeviceItemType == "HeadModule";
    }

    private bool IsOpenController(IDevice automationDevice, Device tstDevice)
    {
        // Uses the last mapping entry for this device type; Last throws if there is none.
        return automationDevice.TypeIdentifier.Contains(
            AutomationMlMappings
                .DeviceTypes
                .Last(type => type.Key == tstDevice.DeviceTypeId)
                .Value);
    }

    private void PlugDpDeviceItem(Device device, Rack rack, IDeviceItem deviceItem, bool containsCpu, bool isOpenController)
    {
        if (isOpenController == false && IsCpuDeviceItem(deviceItem) == false)
        {
            // only open controller and packages with cpu supports DP on board
            return;
        }

        // there is only ONE dp device item on board
        var commInterface = deviceItem.Elements
            .OfType<ICommunicationInterface>()
            .FirstOrDefault(p => p.TypeName is "CM DP Master/Slave");

        // dp is always built-in
        if (commInterface is null)
        {
            return;
        }

        // The DP interface becomes its own article, always placed with forOpenController false.
        var article = commInterface.GetDeviceItemArticle();
        if (null == article)
        {
            return;
        }

        var position = GetSlotPosition(commInterface, containsCpu, false);
        var deviceItemArticle = CreateArticle(rack, position.ToString(), commInterface, article.Mlfb);

        var interfaces = commInterface.GetDeviceItemInterfaces();

        BuildNetworkInterfacesAndPorts(device, interfaces, deviceItemArticle);
    }

    #endregion
}
