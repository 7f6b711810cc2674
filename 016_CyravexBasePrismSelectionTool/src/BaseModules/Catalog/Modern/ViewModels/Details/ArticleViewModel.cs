/*
 * Presents one catalog article. It reads safety facts for the article's Mlfb from the product
 * service and reports variants for plugin items. Children of the three package view model kinds
 * are gathered into a modal packages popup, and the entry the user confirms there is passed on to
 * SelectItemCommand. The constructor loads the sub catalog and refreshes commands before the
 * package command exists, which RefreshCommands tolerates through its null check.
 */
using System;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Collections;
using Microsoft.Practices.Prism;


namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;

public class ArticleViewModel : CatalogItemViewModel
{
    /// <summary>
    /// Services kept so the packages popup can be built with the same dependencies as this view
    /// model.
    /// </summary>
    private readonly IProductService _productService;
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IStatisticsService _statisticsService;
    private readonly IUserSelectionService _userSelectionService;
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly IInfoWaitingPopUpService _waitingPopUpService;
    private readonly IDeviceFactoryService _deviceFactoryService;

    public ArticleViewModel(ICatalogItem catalogItem, CatalogMetaInfos metaInfos, IDialogService dialogService, IPopupService popupService, IProductService productService,
        ITextAppComponent textAppComponent, ILocaleAppComponent localeAppComponent, IAppSettings appSettings, ITextProvider<string> textProvider,
        IMessenger messenger, ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness, ICommercialService commercialService, ITechnicalCompareService technicalCompareService,
        IAccessoryTypeService accessoryTypeService, IStatisticsService statisticsService, IUserSelectionService userSelectionService, 
        IChangeTrackingService changeTrackingService, IInfoWaitingPopUpService waitingPopUpService, IDeviceFactoryService deviceFactoryService)
        : base(catalogItem, metaInfos, dialogService, popupService, productService, textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, accessoryTypeService, statisticsService, 
              userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService)
    {
        _productService = productService;
        _accessoryTypeService = accessoryTypeService;
        _statisticsService = statisticsService;
        _userSelectionService = userSelectionService;
        _changeTrackingService = changeTrackingService;
        _waitingPopUpService = waitingPopUpService;
        _deviceFactoryService = deviceFactoryService;


        // Children are loaded before commands are refreshed, so any can-execute check that
        // inspects Children sees the loaded entries.
        LoadSubCatalog();
        RefreshCommands();

        // Created after the constructor's RefreshCommands call has already run, so that first
        // refresh does not reach this command.
        OpenPackageCommand = new DelegateCommand(OnOpenPackageCommandExecute, OnOpenPackageCommandCanExecute);
    }

    /// <summary>
    ///     Gets a value indicating whether this instance has variants.
    /// </summary>
    /// <value>
    ///     <c>true</c> if this instance has variants; otherwise, <c>false</c>.
    /// </value>
    public bool HasVariants => CatalogItem is PluginCatalogItem { HasVariants: true };

    /// <summary>
    /// True only when the article's IsFailsafe property reads true and the article is not in the
    /// Standard group; both lookups run on every read, and no change notification is raised for
    /// this value here.
    /// </summary>
    public bool IsFailSafe => _productService.GetArticlePropertyValue(CatalogItem.Mlfb, "IsFailsafe").AsBool() &&
                              !_productService.IsMemberOfArticleGroup(CatalogItem.Mlfb, "Standard");
    
    /// <summary>
    /// Matches by substring, so any property text containing SIL 3 counts; the lookup repeats on
    /// every read.
    /// </summary>
    public bool IsSil3 => _productService.GetArticlePropertyValue(CatalogItem.Mlfb, "SafetyIntegrityLevel").AsString().Contains("SIL 3");

    public DelegateCommand OpenPackageCommand { get; }

    /// <summary>
    /// Enabled when at least one child is of one of the three package kinds the popup lists; with
    /// no such child the popup cannot open.
    /// </summary>
    private bool OnOpenPackageCommandCanExecute() => Children.Any(child => child is StarterKitsViewModel or SiplusViewModel or InoxViewModel);

    private void OnOpenPackageCommandExecute()
    {
        // The popup view model gets only the package children and is disposed when this method
        // returns, after any selection has been executed.
        using var viewModel = new PackagesViewModel(Children.Where(child => child is StarterKitsViewModel or SiplusViewModel or InoxViewModel),
            MetaInfos, DialogService, PopupService, ProductService, TextAppComponent, LocaleAppComponent, AppSettings, TextProvider,
            CommercialService, TechnicalCompareService, Messenger, SolutionGraph, BusinessStateClient, _accessoryTypeService, _statisticsService, _userSelectionService,
            _changeTrackingService, _waitingPopUpService, _deviceFactoryService);

        // With no popup service the result is null, and the next check returns.
        var result = PopupService?.ShowModal<Views.Popups.PackagesView>(viewModel);
        if (result is not { ResultState: PopupCloseStates.Ok })
        {
            return;
        }

        // An Ok close that carries no catalog item view model selects nothing.
        if (result.ResultInfos is not CatalogItemViewModel selectedItem)
        {
            return;
        }

        SelectItemCommand?.Execute(selectedItem);
    }

    internal override void RefreshCommands()
    {
        base.RefreshCommands();
        // Null while the constructor's first refresh runs, because the command is created
        // afterwards.
        OpenPackageCommand?.RaiseCanExecuteChanged();
    }

}
