/*
 * Runs the accessory page of the IWLAN configurator, which shows six article lists: cables, plugs,
 * power supplies, Rcoax parts, SFP parts and small parts. Each list is bound to a named engine
 * option through its attribute. The add command opens a catalog popup. That popup calls back into
 * this class for a catalog filter and a per-item quantity. On OK, the quantity the user chose is
 * added to the count of the matching row. The remove command sets a row's count to zero. Both
 * paths then raise change notices for the computed accessory list and its flag. Most injected
 * services are held only so they can be handed to the catalog presenter factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Tracking;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Windows.Prism.Views;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Logging;
using Cyravex.Messaging;
using Cyravex.Shared.Units;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IWlanConfigurator.Helper;
using Cyravex.Talnedor.Product.IWlanConfigurator.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.ViewModel;

/// <summary>
/// Page view model built on the core's "AccessoryPage" page within the "IwlanConfigurator" context.
/// </summary>
public sealed class AccessoryPageViewModel : IwlanPageViewModelBase
{
    /// <summary>
    /// Supplies the product service, popup service, text and locale components and the global
    /// solution graph used by the add and filter paths.
    /// </summary>
    private readonly ServiceWrapper _serviceWrapper;
    /// <summary>
    /// This and every field below are read only when they are passed to the catalog presenter
    /// factory.
    /// </summary>
    private readonly IDialogService _dialogService;
    private readonly IAppSettings _appSettings;
    private readonly ITextProvider<string> _textProvider;
    private readonly ICommercialService _commercialService;
    private readonly Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service.ITechnicalCompareService _technicalCompareService;
    private readonly IMessenger _messenger;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
    private readonly IGroupService _groupService;
    private readonly ICatalogInfosService _catalogInfosService;
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IStatisticsService _statisticsService;
    private readonly IUserSelectionService _userSelectionService;
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly IInfoWaitingPopUpService _waitingPopUpService;
    private readonly IDeviceFactoryService _deviceFactoryService;
    
    public AccessoryPageViewModel(
        IUserSelectionConfiguratorCore core,
        ServiceWrapper serviceWrapper,
        IDialogService dialogService,
        IAppSettings appSettings,
        ITextProvider<string> textProvider,
        ICommercialService commercialService,
        Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service.ITechnicalCompareService technicalCompareService,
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
        IDeviceFactoryService deviceFactoryService) : base(core, core.GetPage("AccessoryPage"), "IwlanConfigurator", null)
    {
        _serviceWrapper = serviceWrapper;
        _dialogService = dialogService;
        
        CompositionModel.Visible = true;
        
        // Both commands can always execute. The handlers check on their own whether a matching row
        // exists.
        OpenAccessoryChooserPopupCommand = new DelegateCommand(OnOpenAccessoryChooserPopupExecute, () => true);
        RemoveAccessoryCommand = new DelegateCommand<TextOptionViewModel>(OnRemoveAccessoryCommandExecute, _ => true);
        _appSettings = appSettings;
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
    }

    /// <summary>
    /// Rebuilt on every read from rows whose count is above zero, in list order: cable, plugs,
    /// power supply, Rcoax, SFP, small parts. For example, a cable row with count 2 and a plug row
    /// with count 0 yield only the cable row. Because the list is computed, code that changes a
    /// count must raise this property's change itself.
    /// </summary>
    public List<ArticleRowViewModel> Accessories => CableList.ArticleRows.OfType<ArticleRowViewModel>()
        .Where(art => art.ArticleCountOption.SelectedValue > 0).Concat(PlugsList.ArticleRows.OfType<ArticleRowViewModel>()
            .Where(art => art.ArticleCountOption.SelectedValue > 0)).Concat(PowerSupplyList.ArticleRows.OfType<ArticleRowViewModel>()
            .Where(art => art.ArticleCountOption.SelectedValue > 0)).Concat(RcoaxAccessoryList.ArticleRows.OfType<ArticleRowViewModel>()
            .Where(art => art.ArticleCountOption.SelectedValue > 0)).Concat(SfpAccessoryList.ArticleRows.OfType<ArticleRowViewModel>()
            .Where(art => art.ArticleCountOption.SelectedValue > 0)).Concat(SmallPartList.ArticleRows.OfType<ArticleRowViewModel>()
            .Where(art => art.ArticleCountOption.SelectedValue > 0))
        .ToList();

    /// <summary>
    /// Text option bound to the engine option "TopologyInfoText".
    /// </summary>
    [UserSelectionTextOption("TopologyInfoText", OptionStringDisplayTypes.Default)]
    public TextOptionViewModel TopologyInfoOption { get; set; }

    [ArticleListOption("CableList")]
    public ArticleListViewModel CableList { get; set; }

    /// <summary>
    /// Builds the full accessory list each time it is read, so it needs the same change notice as
    /// Accessories.
    /// </summary>
    public bool HasArticles => Accessories.Any();

    public DelegateCommand OpenAccessoryChooserPopupCommand { get; set; }

    [ArticleListOption("PlugsList")]
    public ArticleListViewModel PlugsList { get; set; }

    [ArticleListOption("PowerSupplyList")]
    public ArticleListViewModel PowerSupplyList { get; set; }

    [ArticleListOption("RcoaxAccessoryList")]
    public ArticleListViewModel RcoaxAccessoryList { get; set; }

    [ArticleListOption("SfpAccessoryList")]
    public ArticleListViewModel SfpAccessoryList { get; set; }
    
    public DelegateCommand<TextOptionViewModel> RemoveAccessoryCommand { get; set; }

    [ArticleListOption("SmallPartList")]
    public ArticleListViewModel SmallPartList { get; set; }

    /// <summary>
    /// Finds the row whose article number equals the given value. The lists are searched in this
    /// order: cable, power supply, plugs, small parts, Rcoax, SFP; this differs from the order of
    /// Accessories. The first hit wins, so an article number present in two lists resolves to the
    /// earlier one. Counts are ignored, so a row with count 0 is still found. Returns null when no
    /// list holds the number.
    /// </summary>
    private ArticleRowViewModel? GetOptionToChange(string mlfb)
    {
        var result = CableList.ArticleRows.OfType<ArticleRowViewModel>().FirstOrDefault(art => art.ArticleMlfbOption.SelectedValue == mlfb);
        if (result != null)
        {
            return result;
        }
        
        result = PowerSupplyList.ArticleRows.OfType<ArticleRowViewModel>().FirstOrDefault(art => art.ArticleMlfbOption.SelectedValue == mlfb);
        if (result != null)
        {
            return result;
        }
        result = PlugsList.ArticleRows.OfType<ArticleRowViewModel>().FirstOrDefault(art => art.ArticleMlfbOption.SelectedValue == mlfb);
        if (result != null)
        {
            return result;
        }
        
        result = SmallPartList.ArticleRows.OfType<ArticleRowViewModel>().FirstOrDefault(art => art.ArticleMlfbOption.SelectedValue == mlfb);
        if (result != null)
        {
            return result;
        }
        
        result = RcoaxAccessoryList.ArticleRows.OfType<ArticleRowViewModel>().FirstOrDefault(art => art.ArticleMlfbOption.SelectedValue == mlfb);
        if (result != null)
        {
            return result;
        }
        
        result = SfpAccessoryList.ArticleRows.OfType<ArticleRowViewModel>().FirstOrDefault(art => art.ArticleMlfbOption.SelectedValue == mlfb);
        return result;
    }
    
    private void OnOpenAccessoryChooserPopupExecute()
    {
        // Without the "Accessories" sub-catalog no popup is shown.
        var catalog = _serviceWrapper.ProductService.GetCatalog("IWLAN").GetSubCatalog("Accessories");
        if (catalog == null)
        {
            return;
        }

        Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.ICatalogPresenter catalogPresenter;
        
        try
        {
            // Presenter in add mode with breadcrumb navigation, accessories shown and no
            // preselected item. Its filter and quantity requests route back to FilterCatalog and
            // OnRequestCatalogMultiplier.
            catalogPresenter = Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.CatalogPresenterFactory.GetCatalogPresenter(
                new Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects.CatalogMetaInfos
                {
                    NavigationBar = Cyravex.Business.SelectionTool.Constants.CatalogConstants.NavigationBars
                        .BreadCrumb,
                    Catalog = catalog,
                    PreSelectItem = null,
                    WithAccessories = true,
                    EditMode = Cyravex.Business.SelectionTool.Constants.CatalogConstants.EditModes
                        .Add,
                    RequestMultiplier = OnRequestCatalogMultiplier,
                    BusinessFilter = FilterCatalog,
                    DisableNavigationToRootParents = true
                },
                _dialogService,
                _serviceWrapper.PopupService,
                _serviceWrapper.ProductService,
                _serviceWrapper.TextAppComponent,
                _serviceWrapper.LocaleAppComponent,
                _appSettings,
                _textProvider,
                _commercialService,
                _technicalCompareService,
                _messenger,
                _solutionGraph,
                _stateMachineClientBusiness,
                _groupService,
                _catalogInfosService,
                _accessoryTypeService,
                _statisticsService,
                _userSelectionService,
                _changeTrackingService,
                _waitingPopUpService,
                _deviceFactoryService,
                null
            );
        }
        catch (Exception ex)
        {
            // The failure is logged wrapped in a configurator exception, then the original
            // exception is rethrown unchanged to the caller.
            GLog.Error(this, new IwlanConfiguratorException("Generate catalog presenter failed. Look at inner exception", ex));
            throw;
        }

        var viewModel = new Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.PopupServiceWrapperViewModel("IwlanConfigurator.AntennaChooser", catalogPresenter, _serviceWrapper.TextAppComponent);

        // With no popup service, result is null and the pattern below fails, so only disposal
        // runs.
        var result = _serviceWrapper.PopupService?.ShowModal<PopupServiceWrapperView>(viewModel);
        if (result is { ResultState: PopupCloseStates.OK })
        {
            var newDevice = viewModel.CatalogResult.FinalCatalogItem?.Mlfb;
            var option = GetOptionToChange(newDevice);
            // An item that matches no row leaves all counts unchanged. The presenter is still
            // disposed before the early return.
            if (option == null)
            {
                catalogPresenter.Dispose();
                return;
            }
            var currentCount = option.ArticleCountOption;
            // Adds the chosen quantity to the existing count. For example, count 2 plus multiplier
            // 3 gives 5.
            currentCount.SelectedValue = currentCount.SelectedValue + viewModel.CatalogResult.Multiplier?.Value.AsInt();
            
            // Both properties are computed from the counts, so bindings must be told to re-read
            // them.
            RaisePropertyChanged(nameof(Accessories));
            RaisePropertyChanged(nameof(HasArticles));
        }
        // Reached after Cancel or after a successful OK; the early return above disposes
        // separately.
        catalogPresenter.Dispose();
    }

    /// <summary>
    /// Passed to the presenter as its business filter. It narrows the catalog items using the
    /// core's current device, the global solution graph and the product service.
    /// </summary>
    private IEnumerable<ICatalogItem> FilterCatalog(IEnumerable<ICatalogItem> arg)
    {
        var currentDevice = Core.GetCurrentDevice();
        return IwlanFilterHelper.FilterAccessories(arg, currentDevice, _serviceWrapper.GlobalSolutionGraph, _serviceWrapper.ProductService);
    }
    
    /// <summary>
    /// Treats the option's selected value as the article number. Setting the count to 0 drops the
    /// row from Accessories but leaves it in its list, so it can be added again later.
    /// </summary>
    private void OnRemoveAccessoryCommandExecute(TextOptionViewModel textOptionViewModel)
    {
        var option = GetOptionToChange(textOptionViewModel.SelectedValue);
        if (option == null)
        {
            return;
        }
        option.ArticleCountOption.SelectedValue = 0;
        RaisePropertyChanged(nameof(Accessories));
        RaisePropertyChanged(nameof(HasArticles));
    }

    /// <summary>
    /// Answers the presenter's quantity request for one catalog item. Items with no article number,
    /// or with one that matches no row, get null. Any other item gets a multiplier of 1 piece with
    /// Min set to 1.
    /// </summary>
    private Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects.Multiplier? OnRequestCatalogMultiplier(ICatalogItem item)
    {
        // A null item throws instead of returning null.
        ArgumentNullException.ThrowIfNull(item);
        if (string.IsNullOrEmpty(item.Mlfb))
        {
            return null;
        }
        var option = GetOptionToChange(item.Mlfb);
        if (option == null)
        {
            return null;
        }
        var multiplier = new Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects.Multiplier(ValueWithUnit.Create(1, Unit.Number));
        multiplier.Min = 1;
        return multiplier;
    }
}
