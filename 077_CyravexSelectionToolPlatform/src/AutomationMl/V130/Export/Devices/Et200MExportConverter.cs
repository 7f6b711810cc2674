/*
 * Converts the rack of an ET 200M station into AutomationML device items. Visible slots are walked
 * in order, skipping empty slots and power supplies, and only the first module of the
 * "RedundantBundle" group in a rack is kept. When accessory export is off, that bundle is exported
 * through CreateRedundantModuleItem, which substitutes its AmlTypeIdentifier as the order number.
 * Every other module is converted by the base CreateModuleItem with its accessories attached, and
 * PROFINET interface modules are placed at position 0.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.M;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;

internal class Et200MExportConverter : ExportConverterBase
{
    public Et200MExportConverter(
        ISolutionGraph solutionGraph,
        IProductService productService,
        IEquipmentIdentifierService equipmentIdentifierService,
        ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }

    protected override IEnumerable<IDeviceItem> CreateRackModuleItems(Device device, Rack rack,
        bool withConnectionReceiver)
    {
        // A null rack yields an empty sequence instead of failing on GetSlots.
        if (null == rack)
        {
            return Enumerable.Empty<IDeviceItem>();
        }

        var slots = rack.GetSlots(SolutionGraph).Where(s => s.Visible);
        var result = new List<IDeviceItem>();

        // This flag lives across the whole loop, so the first redundant bundle wins; for example,
        // with bundles in slots 2 and 5 only slot 2 is exported.
        var redundantPsFound = false;
        foreach (var slot in slots)
        {
            var module = slot.PluggedModule(SolutionGraph);
            if (null == module)
            {
                continue;
            }

            // don't convert PowerSupply anymore
            var isPowerSupply = Helper.IsPowerSupply(ProductService, module.Mlfb);

            if (isPowerSupply)
            {
                continue;
            }
            
            var isRedundant = ProductService.IsMemberOfArticleGroup(module.Mlfb, "RedundantBundle");
            if (isRedundant)
            {
                if (redundantPsFound)
                {
                    // only one RedundantBundle is allowed.
                    // can be occur if 2 redundant bundles are placed in one rack.
                    continue;
                }

                redundantPsFound = true;
            }

            IDeviceItem moduleItem;
            // With ExportAccessories on, a redundant bundle takes the normal path below, gets
            // accessories, and keeps its own order number; on the redundant path no accessories
            // are added.
            if (!State.ExportAccessories && isRedundant)
            {
                var redundantModuleItem = CreateRedundantModuleItem(device, module);
                // A null result, from a missing AmlTypeIdentifier or a clone that is not a Module,
                // drops the slot from the export.
                if (null != redundantModuleItem)
                {
                    result.Add(redundantModuleItem);
                }
            }
            else
            {
                moduleItem = CreateModuleItem(device, module);

                // The position override applies only to an interface module whose
                // NetworkInterfaceType is "Profinet".
                if (IsProfinetIm(module.Mlfb))
                {
                    // set position number of IM to 0
                    moduleItem.PositionNumber = 0;
                }

                AddAccessories(device, module, moduleItem);
                result.Add(moduleItem);
            }
        }

        return result;
    }

    // When accessories are switched of, we must export all redundant bundles, because this module is calculated
    // from other modules in our selection tool.
    public IDeviceItem CreateRedundantModuleItem(Device device, Article module)
    {
        // An empty or missing AmlTypeIdentifier means the bundle has no AutomationML type, so
        // nothing is exported for it.
        var amlModuleName = ProductService.GetArticlePropertyValue(module.Mlfb, "AmlTypeIdentifier").AsString();
        if (string.IsNullOrEmpty(amlModuleName))
        {
            return null;
        }

        var result = AutomationMlFactory.CreateDeviceItem(module.Name);
        // The substitute order number is written to the Clone result rather than to module, and
        // only a clone that is a Module continues.
        if (module.Clone() is not Module modified)
        {
            return null;
        }

        // From here on, module type and order number properties are read from the clone carrying
        // the AML type identifier.
        modified.Mlfb = amlModuleName;

        // set module values (module type name and order number) on the module item
        AutomationMlAttributesHelper.AddModulePropertyValues(SolutionGraph, ProductService, result, EquipmentIdentifierService, modified);

        // The head module check uses the original module, while the property values are taken from
        // the modified clone.
        if (AutomationMlStructureHelper.IsHeadModule(ProductService, module))
        {
            AutomationMlAttributesHelper.AddHeadModulePropertyValues(ProductService, device, result, modified);
        }

        // communication interface
        AddModuleIoSystem(device, result, module);

        return result;
    }

    private bool IsProfinetIm(string catalogMlfb)
    {
        var isInterfaceModule = ProductService.IsMemberOfArticleGroup(catalogMlfb, "Interfacemodule");
        var networkInterfaceType =
            ProductService.GetArticlePropertyValue(catalogMlfb, "NetworkInterfaceType").AsString();

        // Both conditions are required; a PROFINET interface that is not in the "Interfacemodule"
        // group returns false.
        return isInterfaceModule && networkInterfaceType == "Profinet";
    }
}
