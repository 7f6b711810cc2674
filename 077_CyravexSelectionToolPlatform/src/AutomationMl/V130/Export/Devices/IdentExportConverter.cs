/*
 * Exports a device to AutomationML only when it contains an article from one of a fixed set of
 * reader and communication-module article groups. The output is a single central rack holding one
 * module item for that article, plus the article's accessories. CreateDevice returns null for any
 * other device. GetRackDeviceItems repeats the same article lookup to build the rack and module.
 */
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Collections;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;

internal class IdentExportConverter : ExportConverterBase
{
    /// <summary>
    /// Name and number 0 given to the single rack item built for each exported device.
    /// </summary>
    private const string CentralRackName = "Rack";
    private const int CentralRackNumber = 0;

    public IdentExportConverter(
        ISolutionGraph solutionGraph,
        IProductService productService,
        IEquipmentIdentifierService equipmentIdentifierService,
        ExportState state
    ) : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }
    
    public override IDevice CreateDevice(Device device)
    {
        var art = GetSupportedArticle(device);

        // A device without a supported article is not exported at all, and the caller receives
        // null.
        if (art is null)
            return null;

        return base.CreateDevice(device);
    }

    private IDeviceItem CreateRackItem(IArticle article)
    {
        var rackItem = AutomationMlFactory.CreateDeviceItem(CentralRackName);
        AutomationMlAttributesHelper.AddRackPropertyValues(ProductService, article.Mlfb,
            CentralRackNumber, rackItem);
        // The type identifier is set only when the helper returns a non-empty class name;
        // otherwise the factory default stays.
        var className = AutomationMlStructureHelper.GetAmlRackTypeIdentifier(article.Mlfb, ProductService);
        if (!string.IsNullOrEmpty(className))
            rackItem.TypeIdentifier = className;
        return rackItem;
    }

    protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
    {
        var art = GetSupportedArticle(device);
        if (null == art)
        {
           // Without a supported article there is no rack to export.
           return Enumerable.Empty<IDeviceItem>(); 
        }

        var rackItem = CreateRackItem(art);
        var moduleItem = CreateModuleItem(device, art);

        // Accessories are attached to the module item before the module is placed in the rack.
        AddAccessories(device, art, moduleItem);
        rackItem.AddElement(moduleItem);

        // Yield wraps the rack as a sequence with exactly one element.
        return  rackItem.Yield(); 
    } 

    /// <summary>
    /// Picks the first of the device's articles that belongs to any listed group, so when several
    /// match, the order of the device's articles decides which one is used.
    /// </summary>
    private Article GetSupportedArticle(Device device) 
        => SolutionGraph.GetArticles(device).FirstOrDefault(art =>
            ProductService.IsMemberOfArticleGroup(art.Mlfb, "ReaderMv440")
            || ProductService.IsMemberOfArticleGroup(art.Mlfb, "ReaderMv420")
            || ProductService.IsMemberOfArticleGroup(art.Mlfb, "CommunicationModuleAsm456")
            || ProductService.IsMemberOfArticleGroup(art.Mlfb, "ReaderRf680")
            || ProductService.IsMemberOfArticleGroup(art.Mlfb, "ReaderRf685")
            || ProductService.IsMemberOfArticleGroup(art.Mlfb, "ReaderRf200")
            || ProductService.IsMemberOfArticleGroup(art.Mlfb, "ReaderRf300")
            || ProductService.IsMemberOfArticleGroup(art.Mlfb, "ReaderRf600")
            );
}
