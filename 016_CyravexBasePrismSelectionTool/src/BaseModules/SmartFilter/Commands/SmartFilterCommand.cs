/*
 * Opens the smart filter popup for a catalog item. It collects the article numbers in the item's
 * parent folder and their technical data, determines a device type, and hands these to a modal
 * popup together with a callback. When the filter reports an article, the callback publishes a
 * creation message for the matching entry in that folder.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Abstractions;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Models;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Views;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.SmartFilters;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.Windows.Prism.Popup;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Commands
{
internal class SmartFilterCommand : ICatalogCommand
{
private readonly IMessenger _messenger;
private readonly IPopupService _popupService;
private readonly IProductService _productService;
private readonly IStateMachineClientBusiness _stateMachine;

public SmartFilterCommand(IMessenger messenger, IPopupService popupService, IProductService productService,
        IStateMachineClientBusiness stateMachine)
{
    _messenger = messenger;
    _popupService = popupService;
    _productService = productService;
    _stateMachine = stateMachine;
}


public string Id => "OpenSmartFilterCommand";

public void OnExecute(ICatalogItem catalogItem, CatalogItemViewModel catalogItemViewModel)
{
    // The clicked item sits inside a folder, and the folder's article children are the set that
    // the filter narrows down.
    var folderWithSmartFilter = catalogItemViewModel.Parent;

    // Suche die Artikel, die eingeschränkt werden sollen.
    var articles = Articles(folderWithSmartFilter).ToList();
    // Maps each article number to its technical data as pairs from Item1 to Item2. A repeated
    // article number, or a repeated Item1 within one article, makes ToDictionary throw.
    var technicalDatas = articles
        .ToDictionary(mlfb => mlfb, mlfb => _productService.GetTechnicalDatas(mlfb).ToDictionary(td => td.Item1, td => td.Item2));

    // Sources are tried in order and the first non-null one wins. These are the nearest
    // device-type ancestor in the catalog, the device selected in the state machine, and the first
    // device type of the first article. Only when all are null does the command throw.
    var deviceTypeId = DeviceTypeByCatalog(catalogItem) ?? DeviceTypeBySelectedState() ?? DeviceTypeByArticle(articles.FirstOrDefault()) ?? throw new Exception("Could not determine device type for smart filtering.");
    var parameter = new SmartFilterParameter(new SmartFilterServiceParameter(articles, technicalDatas, deviceTypeId, folderWithSmartFilter.CatalogItem.Position, AllowMultiSelection(folderWithSmartFilter.CatalogItem)), (mlfb, add) =>
    {
        // The callback looks up the sibling in the same folder whose article number matches; other
        // is null when none matches. The message carries the meta infos of the clicked item, not
        // those of that sibling.
        var other = catalogItemViewModel.Parent?.Children.FirstOrDefault(sibling => sibling.CatalogItem.Mlfb == mlfb);
        _messenger.Publish(new CreationByFilterMessage(other, catalogItemViewModel.MetaInfos));
    });

    _popupService.ShowModal<SmartFilterPopupView>(new SmartFilterPopupViewModel(parameter));
}

/// <summary>
/// Climbs the ParentCatalogItem links to the first item marked as a device type and returns its Id.
/// Reaching the root without finding one gives null, so the caller moves on to the next source.
/// </summary>
private static string DeviceTypeByCatalog(ICatalogItem catalogItem)
{
    // Ordner, die die Fabriken sind, sind Kategorien => daher wird hier nur der Devicetype beachtet.
    while (catalogItem != null && !catalogItem.IsDeviceType)
    {
        catalogItem = catalogItem.ParentCatalogItem;
    }
    return catalogItem?.Id;
}

private string DeviceTypeBySelectedState()
{
    return _stateMachine.GetSelectedDevice().DeviceTypeId;
}

private string DeviceTypeByArticle(string mlfb)
{
    return _productService.GetDeviceTypeIdsForArticle(mlfb).FirstOrDefault();
}

/// <summary>
/// Yields nothing for a null folder. Otherwise it yields the article numbers of the folder's
/// article children, in their listed order.
/// </summary>
private static IEnumerable<string> Articles(CatalogItemViewModel inFolder) => inFolder?.Children.Where(civm => civm.CatalogItem.IsArticle).Select(civm => civm.CatalogItem.Mlfb) ?? Enumerable.Empty<string>();

private bool AllowMultiSelection(ICatalogItem folderWithSmartFilter)
{
    // The flag is looked up using the folder's Id as the article number. Multi-selection stays
    // allowed unless the value converted to bool counts as truthy.
    return _productService.GetArticlePropertyValue(folderWithSmartFilter.Id, "SmartFilterSingleSelectionOnly").AsBool().IsFalsy();
}

public void OnShowInformation(ICatalogItem catalogItem, CatalogItemViewModel catalogItemViewModel)
{
        // Show-Commands sind beim Smartfilter deaktiviert, da er aus einer Set-Ansicht aufgerufen werden muss, die nicht unterstützt wird.
}
}
}
