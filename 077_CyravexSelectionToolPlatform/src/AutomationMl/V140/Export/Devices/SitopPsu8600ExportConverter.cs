/*
 * Builds module items for this device family. It fills them through the shared attribute helper,
 * then removes every space from the resulting type identifier and attaches the module's IO system.
 * Unlike the other converters, it adds no channels and sets no head-module type.
 */
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

internal class SitopPsu8600ExportConverter : ExportConverterBase
{
    public SitopPsu8600ExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }

    protected override IDeviceItem CreateModuleItem(Device device, Article article)
    {
        var moduleItem = AutomationMlFactory.CreateDeviceItem(article.Name);

        AutomationMlAttributesHelper.AddModulePropertyValues(
            SolutionGraph,
            ProductService,
            moduleItem,
            EquipmentIdentifierService,
            article
        );
        
        // Must run after the helper has set TypeIdentifier, because it only edits the value the
        // helper wrote.
        RemoveBlankTypeIdentifier(moduleItem);

        AddModuleIoSystem(device, moduleItem, article);

        return moduleItem;
    }

    private static void RemoveBlankTypeIdentifier(IDeviceItem moduleItem)
    {
        // Null or empty identifiers are left as they are. Any other value loses every space, so "A
        // B C" becomes "ABC".
        if (!string.IsNullOrEmpty(moduleItem.TypeIdentifier))
        {
            moduleItem.TypeIdentifier = moduleItem.TypeIdentifier.Replace(" ", "");
        }
    }
}
