/*
 * Builds one printable data record for each catalog item that is a device type, filling in its
 * name, image, hyperlink, equipment types, basic and preferred variants and system components from
 * the injected collectors and services. Collect is lazy, so each item is processed only when the
 * caller enumerates it, and each inner collector's result is copied into a list at that point. The
 * description is looked up only when a basic variant exists. Each section header is resolved only
 * when its list has entries. System components are gathered only when HasSystemComponents finds
 * the configurator module present and not excluded for the current configuration.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows;
using Cyravex.Text;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Helper.Ipc;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Collectors;

public class IpcDataCollector : IIpcDataCollector
{
    /// <summary>
    /// Text ids for the three section headers, resolved through HeaderText only when the matching
    /// list is non-empty.
    /// </summary>
    private const string EquipmentTypesHeaderId = "Ipc.EquipmentTypesHeader";
    private const string PreferredVariantsHeaderId = "Ipc.PreferredVariantsHeader";
    private const string SystemComponentsHeaderId = "Ipc.SystemComponentsHeader";
    private readonly ITextProvider<string> _textProvider;
    private readonly IGraphicPresenterService _graphicPresenterService;
    private readonly IIpcVariantCollector _ipcVariantCollector;
    private readonly IIpcEquipmentTypeCollector _ipcEquipmentTypeCollector;
    private readonly IIpcSystemComponentsCollector _ipcSystemComponentsCollector;
    private readonly IProductService _productService;
    private readonly IProductApplicationService _productApplicationService;
    private readonly IIpcService _ipcService;
    private readonly IProductDefinitionGraphService _graphService;
    private readonly HyperlinkBuilder _hyperlinkBuilder;

    public IpcDataCollector(ITextProvider<string> textProvider, IGraphicPresenterService graphicPresenterService, IProductService productService,
        IIpcVariantCollector ipcVariantCollector, IIpcEquipmentTypeCollector ipcEquipmentTypeCollector, IIpcSystemComponentsCollector ipcSystemComponentsCollector,
        IProductApplicationService productApplicationService, IIpcService ipcService, IProductDefinitionGraphService graphService,
        HyperlinkBuilder hyperlinkBuilder)
    {
        _textProvider = textProvider;
        _graphicPresenterService = graphicPresenterService;
        _ipcVariantCollector = ipcVariantCollector;
        _ipcEquipmentTypeCollector = ipcEquipmentTypeCollector;
        _ipcSystemComponentsCollector = ipcSystemComponentsCollector;
        _productApplicationService = productApplicationService;
        _ipcService = ipcService;
        _graphService = graphService;
        _hyperlinkBuilder = hyperlinkBuilder;
        _productService = productService;
    }

    /// <summary>
    /// Items whose IsDeviceType is false get no record at all. Because this is an iterator, no
    /// service call runs until enumeration, and enumerating the result twice repeats every lookup.
    /// </summary>
    public IEnumerable<IpcData> Collect(IEnumerable<ICatalogItem> fromIpcTypes)
    {
        foreach (ICatalogItem ipc in fromIpcTypes.Where(IsConfigurableIpc))
        {
            IpcData data = new()
            {
                IpcName = ipc.Text,
                IpcImage = Image(ipc),
                IpcHyperlink = _hyperlinkBuilder.BuildNodeHyperlink(ipc.Id),
                EquipmentTypes = _ipcEquipmentTypeCollector.Collect(ipc.Id).ToList(),
                BasicVariant = _ipcVariantCollector.BasicVariant(ipc.Id),
                PreferredVariants = _ipcVariantCollector.PreferredVariants(ipc.Id).ToList(),
                SystemComponents = HasSystemComponents(ipc.Id)
                    ? _ipcSystemComponentsCollector.SystemComponents(ipc.Id).ToList()
                    : [],
            };

            // Without a basic variant there is no MLFB to look up, so IpcDescription keeps the
            // IpcData default.
            if (data.BasicVariant != null)
            {
                data.IpcDescription = GetIpcDescription(data.BasicVariant.Mlfb);
            }

            // Headers are set after the initializer because HeaderText inspects the finished
            // lists; an empty list yields string.Empty instead of a heading.
            data.EquipmentTypesHeader = HeaderText(data.EquipmentTypes, EquipmentTypesHeaderId);
            data.PreferredVariantsHeader = HeaderText(data.PreferredVariants, PreferredVariantsHeaderId);
            data.SystemComponentsHeader = HeaderText(data.SystemComponents, SystemComponentsHeaderId);

            yield return data;
        }
    }

    /// <summary>
    /// Loads the type structure, derives the MLFB of the currently configured variant, then fetches
    /// the module list for the type and the module exclusions for that MLFB. Returns true only when
    /// "PanelControlConfigurator" is among the modules and no exclusion has that id. For example,
    /// if the module is listed but excluded, the result is false. If the module is not listed, the
    /// result is false whatever the exclusions say.
    /// </summary>
    private bool HasSystemComponents(string deviceType)
    {
        // The as cast leaves graph null when the structure is not an IProductDefinitionGraph, and
        // that value is handed to IpcHelper unchanged.
        IProductDefinitionGraph? graph = _ipcService.GetIpcTypeStructure(deviceType, null, true) as IProductDefinitionGraph;
        string ipcVariantMlfb = IpcHelper.GetCurrentIpcConfigurationAsMlfb(_graphService, graph, null);

        List<string> modules = _productApplicationService.GetModules(deviceType).ToList();
        List<global::Cyravex.Plugin.ProgramModule> moduleExclusions = _productApplicationService.GetModuleExclusions(ipcVariantMlfb).ToList();

        if (modules.Contains("PanelControlConfigurator"))
        {
            // All is true for an empty exclusion list, so a configuration with no exclusions keeps
            // system components.
            return moduleExclusions.All(x => x.ModuleId != "PanelControlConfigurator");
        }

        return false;
    }

    private static bool IsConfigurableIpc(ICatalogItem catalogItem)
    {
        return catalogItem.IsDeviceType;
    }

    /// <summary>
    /// Fetches the "DescriptionSpecific" description for the basic variant's MLFB in the text
    /// provider's current culture.
    /// </summary>
    private string GetIpcDescription(string ipcBaseMlfb)
    {
        return _productService.GetDescription(ipcBaseMlfb, _textProvider.CurrentCulture, "DescriptionSpecific");
    }

    /// <summary>
    /// The Any check lets an empty section print with no heading text.
    /// </summary>
    private string HeaderText<T>(IEnumerable<T> data, string headerTextId)
    {
        return !data.Any() ? string.Empty : _textProvider.GetText(headerTextId);
    }

    /// <summary>
    /// Looks up a presenter by the item's image and image-type strings and exports it as PNG. The
    /// ?. operator yields null when no presenter is found, and the as cast yields null when the
    /// export is not a byte array, so the image is optional.
    /// </summary>
    private byte[]? Image(ICatalogItem industrialPc)
    {
        return _graphicPresenterService.GetGraphicPresenter(industrialPc.Graphic.Image.ToString(), industrialPc.Graphic.ImageType.ToString())
            ?.ExportImage(ImageEncoders.SystemDrawingPng, ImageExportFormats.Graphic)
            as byte[];
    }
}
