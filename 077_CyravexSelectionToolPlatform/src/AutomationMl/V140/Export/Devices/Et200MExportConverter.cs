/*
 * Builds the module items of a rack, leaving out power supplies and keeping only the first module
 * of the RedundantBundle article group. When accessories are not exported, that bundle module is
 * exported as a standalone item. It is typed by its AmlTypeIdentifier property through a temporary
 * clone. When accessories are exported, it is treated like any other module. A Profinet interface
 * module is placed at position number 0.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;
using Cyravex.Business.SelectionTool.Specific.IoSystems.M;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

internal class Et200MExportConverter(
    ISolutionGraph solutionGraph,
    IProductService productService,
    IEquipmentIdentifierService equipmentIdentifierService,
    ExportState state)
    : ExportConverterBase(solutionGraph, productService, equipmentIdentifierService, state)
{
    protected override IEnumerable<IDeviceItem> CreateRackModuleItems(Device device, Rack rack,
        bool withConnectionReceiver = false)
    {
        // A null rack yields an empty sequence.
        if (rack is null)
        {
            return [];
        }

        var slots = rack.GetSlots(SolutionGraph)
            .Where(s => s.Visible);
        var result = new List<IDeviceItem>();
        // Tracks whether a RedundantBundle module has been seen in this rack, so only the first
        // one passes, e.g. bundle modules in three slots yield one item.
        var firstRedundantModuleAdded = false;

        foreach (var slot in slots)
        {
            var module = slot.PluggedModule(SolutionGraph);

            if (module is null || Helper.IsPowerSupply(ProductService, module.Mlfb))
            {
                continue;
            }

            var isRedundantBundleModule = ProductService.IsMemberOfArticleGroup(module.Mlfb, "RedundantBundle");

            if (isRedundantBundleModule)
            {
                if (firstRedundantModuleAdded)
                {
                    continue;
                }

                // The flag is set before the item is created, so later bundle modules are skipped
                // even when CreateRedundantModuleItem returns null for the first one.
                firstRedundantModuleAdded = true;
            }

            if (!State.ExportAccessories && isRedundantBundleModule)
            {
                var redundantModuleDeviceItem = CreateRedundantModuleItem(device, module);
                if (redundantModuleDeviceItem != null)
                {
                    result.Add(redundantModuleDeviceItem);
                }

                continue;
            }

            var moduleDeviceItem = CreateModuleItem(device, module);
            if (IsProfinetIm(module.Mlfb))
            {
                // A Profinet interface module is exported at position 0, whatever slot it
                // occupies.
                moduleDeviceItem.PositionNumber = 0;
            }

            AddAccessories(device, module, moduleDeviceItem);
            result.Add(moduleDeviceItem);
        }

        return result;
    }

    public IDeviceItem? CreateRedundantModuleItem(Device device, Article module)
    {
        // The AmlTypeIdentifier property of the bundle article gives the order number to export
        // under; without it, no item is produced.
        var originalMlfb = ProductService.GetArticlePropertyValue(module.Mlfb, "AmlTypeIdentifier")
            .AsString();

        if (string.IsNullOrEmpty(originalMlfb))
        {
            return null;
        }

        var moduleDeviceItem = AutomationMlFactory.CreateDeviceItem(module.Name);

        // create temporary standard module
        var clone = module.Clone() as Module;
        // A clone that is not a Module yields null. The clone carries the substitute order number
        // for the attribute export, while the head-module check and AddModuleIoSystem still use
        // the original module.
        if (clone == null)
        {
            return null;
        }

        clone.Mlfb = originalMlfb;

        AutomationMlAttributesHelper.AddModulePropertyValues(SolutionGraph, ProductService, moduleDeviceItem,
            EquipmentIdentifierService, clone);

        if (AutomationMlStructureHelper.IsHeadModule(ProductService, module))
        {
            AutomationMlAttributesHelper.AddHeadModulePropertyValues(ProductService, device, moduleDeviceItem, clone);
        }

        AddModuleIoSystem(device, moduleDeviceItem, module);

        return moduleDeviceItem;
    }

    private bool IsProfinetIm(string catalogMlfb)
    {
        // True only when the article is in the Interfacemodule group and its NetworkInterfaceType
        // property reads Profinet.
        return ProductService.IsMemberOfArticleGroup(catalogMlfb, "Interfacemodule") &&
               ProductService.GetArticlePropertyValue(catalogMlfb, "NetworkInterfaceType")
                   .AsString() == "Profinet";
    }
}
