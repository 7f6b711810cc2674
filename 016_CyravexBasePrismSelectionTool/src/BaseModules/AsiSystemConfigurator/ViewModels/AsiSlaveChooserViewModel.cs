/*
 * Shows a catalog popup over the "AsInterface" catalog as soon as it is constructed, and keeps the
 * user's pick as Result. The constructor stores the services and then calls RefreshInternal, which
 * builds the catalog meta-infos and passes them, with every service, to the catalog presenter
 * factory. The meta-infos carry the pre-selection, add or edit mode, a filter that drops
 * accessories and empty folders, and a starting multiplier with a minimum of 1. When the popup
 * returns, Result is null if no item with an MLFB was chosen; otherwise it holds the MLFB, the
 * accessory MLFBs and the count. Callers read Result right after construction.
 */
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.ViewModels;

public class AsiSlaveChooserViewModel : ViewModelBase
{
    /// <summary>
    /// Every service field is handed unchanged to the catalog presenter factory; only
    /// _productService is also used directly, for the catalog lookup and the folder check.
    /// </summary>
    private readonly ICatalogInfosService _catalogInfosService;
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IStatisticsService _statisticsService;
    private readonly Business.SelectionTool.Services.IProductService _productService;
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly IInfoWaitingPopUpService _waitingPopUpService;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;
    private readonly ITextAppComponent _textAppComponent;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IAppSettings _settings;
    private readonly ITextProvider<string> _textProvider;
    private readonly ICommercialService _commercialService;
    private readonly ITechnicalCompareService _technicalCompareService;
    private readonly IMessenger _messenger;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
    private readonly IGroupService _groupService;
    private readonly IUserSelectionService _userSelectionService;
    private readonly IDeviceFactoryService _deviceFactoryService;

    /// <summary>
    /// A null or empty preSelectArticleNumber opens the catalog in Add mode; otherwise Edit mode is
    /// used with that item pre-selected. initMultiplier seeds the count shown for items.
    /// </summary>
    public AsiSlaveChooserViewModel(Business.SelectionTool.Services.IProductService productService,
                                    IDialogService dialogService,
                                    IPopupService popupService,
                                    ITextAppComponent textAppComponent,
                                    ILocaleAppComponent localeAppComponent,
                                    IAppSettings settings,
                                    ITextProvider<string> textProvider,
                                    ICommercialService commercialService,
                                    ITechnicalCompareService technicalCompareService,
                                    IMessenger messenger,
                                    ISolutionGraph solutionGraph,
                                    IStateMachineClientBusiness stateMachineClientBusiness,
                                    IGroupService groupService,
                                    ICatalogInfosService catalogInfosService,
                                    IAccessoryTypeService accessoryTypeService,
                                    IStatisticsService statisticsService,
                                    IUserSelectionService userSelectionService,
                                    IChangeTrackingService changeTrackingService,
                                    IInfoWaitingPopUpService waitingPopUpService,
                                    IDeviceFactoryService deviceFactoryService,
                                    string preSelectArticleNumber,
                                    int initMultiplier = 1)
    {
        _productService = productService;
        _dialogService = dialogService;
        _popupService = popupService;
        _textAppComponent = textAppComponent;
        _localeAppComponent = localeAppComponent;
        _settings = settings;
        _textProvider = textProvider;
        _commercialService = commercialService;
        _technicalCompareService = technicalCompareService;
        _messenger = messenger;
        _solutionGraph = solutionGraph;
        _stateMachineClientBusiness = stateMachineClientBusiness;
        _groupService = groupService;
        _catalogInfosService = catalogInfosService;
        _accessoryTypeService = accessoryTypeService;
        _statisticsService = statisticsService;
        _userSelectionService = userSelectionService;
        _changeTrackingService = changeTrackingService;
        _waitingPopUpService = waitingPopUpService;
        _deviceFactoryService = deviceFactoryService;

        // Because the refresh runs here, creating the view model shows the popup, and Result is
        // already set when the constructor returns.
        RefreshInternal(preSelectArticleNumber, initMultiplier);
    }

    /// <summary>
    /// Null when the popup yields no result or the chosen item has no MLFB.
    /// </summary>
    public ArticleChooserResult Result { get; private set; }

    private IEnumerable<CatalogItem> FilterAsiSlaves(IEnumerable<ICatalogItem> catalogItems)
    {
        // An item is kept when its ArticleType is not "Accessory" and it is not an empty folder,
        // and the inner Item is returned. For example, a folder whose only children are
        // accessories is dropped, while a plain article is kept.
        return catalogItems.Where(catalogItem => catalogItem.Item.ArticleType != "Accessory" && !IsFolderEmpty(catalogItem.Item)).Select(c => c.Item);
    }

    private bool IsFolderEmpty(CatalogItem catalogItem)
    {
        ArgumentNullException.ThrowIfNull(catalogItem, nameof(catalogItem));
        // Items that are not folders never count as empty.
        if(catalogItem.CatalogItemType != "Folder")
        {
            return false;
        }

        // A folder counts as empty when the product service finds no child whose ArticleType
        // differs from "Accessory".
        return !_productService.HasChildren(catalogItem, item => item.ArticleType != "Accessory");
    }

    private void RefreshInternal(string preSelectArticleNumber, int initMultiplier = 1)
    {
        // RequestMultiplier ignores the item it is given, so every item starts at initMultiplier
        // with a minimum of 1. For example, initMultiplier 3 gives a count of 3 for whatever the
        // user picks. Accessories remain available through WithAccessories even though the
        // business filter removes them from the main list.
        CatalogMetaInfos metaInfos = new()
        {
            Catalog = _productService.GetCatalog("AsInterface"),
            PreSelectItem = preSelectArticleNumber,
            EditMode = string.IsNullOrEmpty(preSelectArticleNumber) ? CatalogConstants.EditModes.Add : CatalogConstants.EditModes.Edit,
            WithAccessories = true,
            BusinessFilter = FilterAsiSlaves,
            RequestMultiplier = catalogItem => new Multiplier(ValueWithUnit.Create(initMultiplier, Unit.Number))
            {
                Min = 1
            },
            UseBusinessInformation = false
        };
        
        // The string passed to ShowPopup is the text key of the popup name; the call returns the
        // catalog result that is read below.
        CatalogResult catalogResult = CatalogPresenterFactory.GetCatalogPresenter(metaInfos, _dialogService, _popupService, _productService, _textAppComponent, _localeAppComponent, _settings, _textProvider, _commercialService, _technicalCompareService, _messenger, _solutionGraph, _stateMachineClientBusiness, _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService, _waitingPopUpService, _deviceFactoryService).ShowPopup("AsiConfigurator.SlaveChooserPopup.Name");

        // Result is cleared first, so a cancelled or empty selection leaves it null rather than
        // carrying an earlier value.
        Result = null;
        // A null result or a null final item both give a null mlfb, which takes the early return.
        string mlfb = catalogResult?.FinalCatalogItem?.Mlfb;
        if(string.IsNullOrEmpty(mlfb))
        {
            return;
        }

        // Accessories with a null or empty MLFB are skipped, so accessory MLFBs "A", "" and null
        // give the list ["A"]. The multiplier value is converted to an int for the count.
        Result = new ArticleChooserResult(mlfb, catalogResult.Accessories.Select(accessory => accessory.Mlfb).Where(accessoryMlfb => !string.IsNullOrEmpty(accessoryMlfb)).ToList(), catalogResult.Multiplier.Value.AsInt());
    }
}
