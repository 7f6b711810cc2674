/*
 * Exports SITOP PSU8600 modules: each module item is filled by the shared attribute helper, its
 * type identifier has its spaces stripped, and an IO system is attached. Everything else is left
 * to the base converter.
 */
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;

internal class SitopPsu8600ExportConverter : ExportConverterBase
{
    public SitopPsu8600ExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {}

    protected override IDeviceItem CreateModuleItem(Device device, Article article)
    {
        var moduleItem = AutomationMlFactory.CreateDeviceItem(article.Name);
        AutomationMlAttributesHelper.AddModulePropertyValues(SolutionGraph, ProductService, moduleItem, EquipmentIdentifierService, article);

        RemoveBlankTypeIdentifier(moduleItem);

        AddModuleIoSystem(device, moduleItem, article);

        return moduleItem;
    }

    /// <summary>
    /// Removes every space character, so "A B" becomes "AB"; tabs and other whitespace stay, and a
    /// null or empty identifier is left unchanged.
    /// </summary>
    private static void RemoveBlankTypeIdentifier(IDeviceItem moduleItem)
    {
        if (!string.IsNullOrEmpty(moduleItem.TypeIdentifier))
        {
            moduleItem.TypeIdentifier = moduleItem.TypeIdentifier.Replace(" ", "");
        }
    }
}
