/*
 * View model for the power failure bridging page: the user can request a DC UPS, configure it in a
 * modal assistant, and add, edit or remove buffer modules chosen in a popup. Each choice is
 * written into the user selection model (the Units and BufferModulesUnits lists and the device
 * property options), with list changes wrapped in core transactions. The assistant reports back
 * through UpdateConfigurationResult, which stores the properties, rebuilds the result area and
 * writes the UPS into Units. On the first Refresh the result area is rebuilt from the stored
 * model, and a handler is attached that clears it whenever the selected power supply changes.
 * Whether each command can run depends on these lists being empty and on properties of the
 * selected power supply.
 */
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.Views.Popups;
using Cyravex.Business;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.ViewModels;
using Cyravex.Base.Services.Formatters;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.ComponentModel;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.PsuConfigurator.Core;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.Service;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Results;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Popups;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using ResultArticleViewModel = Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.ViewModels.ArticleViewModel;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.PowerFailureBridging;

internal class PowerFailureBridgingPageViewModel : PsuPageViewModel
{
    private readonly IUserSelectionConfiguratorCore _core;

    private readonly ServiceWrapper _serviceWrapper;

    private readonly PsuItemsProvider _psuItemsProvider;

    private readonly IMlfbFormatterProvider _mlfbFormatterProvider;

    private readonly IDcUpsTechnicalCompareService _dcUpsTechnicalCompareService;

    private FastObservableCollection<ConfigurationItemViewModel> _configuredComponents;

    /// <summary>
    /// Used only to answer IsUserLoggedIn; the result area gets its own PriceLoader instance.
    /// </summary>
    private readonly PriceLoader _priceLoader;
    
    /// <summary>
    /// Backing field for ResultAreaViewModel; the setter raises change notification so views bound
    /// to the area rebind when it is replaced.
    /// </summary>
    private ResultAreaViewModel _resultAreaViewModel;

    /// <summary>
    ///     Contains the factory for creating children of the result area component.
    /// </summary>
    private readonly IConfigurationItemViewModelFactory _psuItemViewModelFactory;

    public PowerFailureBridgingPageViewModel(
        IUserSelectionConfiguratorCore core,
        UserSelectionConfiguratorComposition compositionModel,
        ServiceWrapper serviceWrapper,
        PsuItemsProvider psuItemsProvider,
        IMlfbFormatterProvider mlfbFormatterProvider,
        IDcUpsTechnicalCompareService dcUpsTechnicalCompareService)
        : base(core, compositionModel, "PsuAssistant", null)
    {
        _core = core;
        // _serviceWrapper and _dcUpsTechnicalCompareService must be assigned before
        // CreateConfigurationItemViewModelFactory runs below, because that method reads both
        // fields instead of taking them as parameters.
        _serviceWrapper = serviceWrapper;
        _psuItemsProvider = psuItemsProvider;
        EditDcUsvCommand = new DelegateCommand(OnEditDcUsvCommandExecute);
        RemoveDcUsvCommand = new DelegateCommand(OnRemoveDcUsvCommandExecute);
        _mlfbFormatterProvider = mlfbFormatterProvider;
        _dcUpsTechnicalCompareService = dcUpsTechnicalCompareService;

        _priceLoader = new PriceLoader(
            serviceWrapper.CommercialService,
            serviceWrapper.TextProvider);

        // Create, edit, remove and buffer commands take CanExecute predicates; Refresh raises
        // RaiseCanExecuteChanged on the create commands so buttons follow changes in Units and
        // BufferModulesUnits.
        CreateUpsCommand = new DelegateCommand(OnCreateUpsCommandExecute, OnCreateUpsCommandCanExecute);
        EditCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<ArticleViewModel>(OnEditCommandExecute, CanArticleBeModified);
        RemoveCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<ArticleViewModel>(OnRemoveCommandExecute, CanArticleBeModified);
        CreateBufferModulesCommand = new DelegateCommand(OnCreateBufCommandExecute, CanCreateBufferModules);

        // The factory has to exist before ResultAreaViewModel is built and before
        // CreateUpsAssistantPresenter runs, since both receive it to create child item view
        // models.
        _psuItemViewModelFactory = CreateConfigurationItemViewModelFactory(
            _serviceWrapper.ProductService, _serviceWrapper.PopupService, _serviceWrapper.TextProvider);

        var priceLoader = new PriceLoader(serviceWrapper.CommercialService, serviceWrapper.TextProvider);
        // The text key is passed to the result area for its empty state, shown while no DC UPS is
        // configured.
        ResultAreaViewModel = new ResultAreaViewModel(
            _psuItemViewModelFactory, priceLoader, "DcUsvConfigurator.Result.Empty");
    }

    /// <summary>
    /// Gets the command that removes the DC UPS configuration.
    /// </summary>
    public DelegateCommand RemoveDcUsvCommand { get; }

    /// <summary>
    /// Gets the command that edits the UPS configuration.
    /// </summary>
    public DelegateCommand EditDcUsvCommand { get; }
        
    #region Properties

    /// <summary>
    /// Gets and sets the command that opens the dc ups configurator.
    /// </summary>
    public DelegateCommand CreateUpsCommand { get; set; }

    public override bool DisableIfInvisible => false;

    /// <summary>
    /// True only while a DC UPS is requested and the result area lists nothing. The DcUsvRequested
    /// setter, OnRemoveDcUsvCommandExecute and Refresh raise notifications so the add button
    /// updates when either input changes.
    /// </summary>
    public bool ShowAddButton => DcUsvRequested && !ResultAreaViewModel.ConfiguredComponents.Any();

    /// <summary>
    /// Gets and sets the command that edits an entry of the list.
    /// </summary>
    public Microsoft.Practices.Prism.Commands.DelegateCommand<ArticleViewModel> EditCommand { get; }

    /// <summary>
    /// Gets and sets the command that removes an article of the list.
    /// </summary>
    public Microsoft.Practices.Prism.Commands.DelegateCommand<ArticleViewModel> RemoveCommand { get; }

    /// <summary>
    /// Gets and sets the list with the buffer modules.
    /// </summary>
    [UserSelectionList("BufferModulesUnits")]
    public ObservableUserSelectionList BufferModulesUnits { get; set; }

    /// <summary>
    /// Gets and sets the command that creates the list with the buffer modules.
    /// </summary>
    public DelegateCommand CreateBufferModulesCommand { get; set; }

    /// <summary>
    /// Created lazily on first access with a collection expression, so this property never returns
    /// null.
    /// </summary>
    public FastObservableCollection<ConfigurationItemViewModel> ConfiguredComponents => _configuredComponents ??= [];

    public bool IsUserLoggedIn => _priceLoader.IsMallMember();

    /// <summary>
    ///     Gets and sets the list with the UPS units.
    /// </summary>
    [UserSelectionList("PowerFailureBridging.UpsArticles.Units")]
    public ObservableUserSelectionList Units { get; set; }

    /// <summary>
    /// Gets and sets whether a bridging module is required.
    /// </summary>
    public bool DcUsvRequested
    {
        // Reads the optional bool option straight from the model on each access, so the value
        // always reflects the current model state rather than a cached copy.
        get => GetDcUsvRequestedOption().Value;
        set
        {
            // Writing false also removes any configured UPS, through SetDcUsvRequestedOption.
            // ShowAddButton is notified as well because it depends on this flag.
            SetDcUsvRequestedOption(value);
            OnPropertyChanged(nameof(DcUsvRequested));
            OnPropertyChanged(nameof(ShowAddButton));
        }
    }

    /// <summary>
    /// Gets and sets the text option for error messages for the UPS modules.
    /// </summary>
    [UserSelectionTextOption("DcUsvError", OptionStringDisplayTypes.Any, false)]
    public TextOptionViewModel ErrorTextOption { get; set; }

    public ResultAreaViewModel ResultAreaViewModel
    {
        get => _resultAreaViewModel;
        set
        {
            _resultAreaViewModel = value;
            OnPropertyChanged(nameof(ResultAreaViewModel));
        }
    }

    #endregion
        
    /// <summary>
    ///     Checks if buffer modules can be added.
    /// </summary>
    public bool CanAddBufferModules => CanBufferModulesBeAdded();

    /// <summary>
    ///     Creates the buffer modules list.
    /// </summary>
    public void OnCreateBufCommandExecute()
    {
        // A null result means the popup was cancelled, no popup service exists or the result had
        // an unexpected type; nothing is added then, but Refresh still runs so command states are
        // re-evaluated.
        IEnumerable<IUpsArticle> modules = OpenBufferModuleChooser();

        if (modules != null)
        {
            AddBufferModules(modules, BufferModulesUnits, true);
        }

        Refresh();
    }
        
    /// <summary>
    /// Bound as the CanExecute of CreateBufferModulesCommand, so the create button is enabled only
    /// while the buffer module list has no entries.
    /// </summary>
    public bool CanCreateBufferModules() => 
        // User cannot change valid combination, nor add modules with additional input value
        !BufferModulesUnits.Any();

    /// <summary>
    /// The add path calls this with the default empty sub user selection, and the edit path passes
    /// the selected entry's sub user selection. The composition view model is refreshed only after
    /// the popup view model has been constructed around it.
    /// </summary>
    public BufferModuleConfigurationPopupViewModel GetBufferModulePopupWithPreSelection(string subUserSelection = "")
    {
        var bufferModule = StructureHelper.GetComposition(_core.Model,
            "BufferModulesName");

        var compositionViewModel =
            new BufferModuleConfigurationViewModel(_core, bufferModule);

        var popupViewModel = new BufferModuleConfigurationPopupViewModel(
            compositionViewModel, "PsuAssistant.UPS8600.PopupHeaderBuf", _core.Model,
            subUserSelection);

        compositionViewModel.Refresh();

        return popupViewModel;
    }

    /// <summary>
    /// Opens the UPS assistant to select a module in combination with the power supply.
    /// </summary>
    /// <returns>The module for combination with the power supply, or null.</returns>
    private IEnumerable<IUpsArticle> OpenBufferModuleChooser()
    {
        // Opened without a sub user selection, which is the add-new case.
        var bufferModule = GetBufferModulePopupWithPreSelection();

        var result = _serviceWrapper.PopupService?.ShowModal<BufferModuleConfigurationPopupView>(bufferModule);

        // Returns null unless the popup exists and was closed with OK; on OK, ResultInfos is cast
        // with as, so a mismatched type also yields null.
        return result is not { ResultState: PopupCloseStates.ClosedByOk }
            ? null
            : result.ResultInfos as IEnumerable<IUpsArticle>;
    }

    /// <summary>
    /// Adds all buffer modules into the given user selection list.
    /// The user is able to configure a maximum of two buffer modules. For a second buffer module, no price is displayed.
    /// </summary>
    /// <param name="bufferModules">The buffer Modules from front end.</param>
    /// <param name="bufferModulesList">The destination UserSelectionList with the BufferModules.</param>
    /// <param name="onlyFirstEntryIsAllowedToBeEdited">Only the first entry of the list can be modified.</param>
    public void AddBufferModules(
        IEnumerable<IUpsArticle> bufferModules, ObservableUserSelectionList bufferModulesList,
        bool onlyFirstEntryIsAllowedToBeEdited)
    {
        // If the chooser returns an empty sequence, the transaction opened here is closed and the
        // method returns early.
        _core.OpenTransaction();

        // Only the first article of the sequence is used, and its Count decides how many list
        // entries are created.
        var bufferModulesList1 = bufferModules.FirstOrDefault();
        if (bufferModulesList1 == null)
        {
            _core.CloseTransaction();
            return;
        }

        // Creates one list element per unit of Count, each holding the same article with quantity
        // 1. Example: Count 2 with onlyFirstEntryIsAllowedToBeEdited true gives entry 0 editable
        // and entry 1 locked; with false, both entries are editable.
        for (var i = 0; i < bufferModulesList1.Count; i++)
        {
            var modelElement = bufferModulesList.CreateNewElement();
            // The view model is refreshed after creation so that its option view models exist
            // before SetArticleProperties writes into them.
            var targetElement = new ArticleViewModel(_core, modelElement);
            targetElement.Refresh();
            var isFirstEntry = i == 0;
            SetArticleProperties(bufferModulesList1, targetElement, isFirstEntry || !onlyFirstEntryIsAllowedToBeEdited);
        }

        _core.CloseTransaction();
    }
        
    /// <summary>
    /// Always sets the count to 1, because repetition is expressed as separate list entries.
    /// Accessories are cleared before adding, so a reused target does not keep stale accessories.
    /// </summary>
    private void SetArticleProperties(IUpsArticle source, ArticleViewModel target, bool isEditable)
    {
        target.ArticleNumberOption.SelectedValue = source.ArticleNumber;
        target.ArticleCountOption.SelectedValue = 1;

        target.SubUserSelectionOption.SelectedValue = source.SubUserSelection;

        ClearArticleList(target.Accessories);
        target.AddAccessories(source.Accessories);

        target.IsEditable.YesChecked = isEditable;
    }

    /// <summary>
    /// The editable flag comes from SetArticleProperties or InitArticleViewModel, so locked
    /// follow-up buffer entries cannot be edited or removed; a null argument also disables both
    /// commands.
    /// </summary>
    private static bool CanArticleBeModified(ArticleViewModel articleViewModel) =>
        articleViewModel != null &&
        articleViewModel.IsEditable.YesChecked;

    /// <summary>
    /// Called after a removal: if only locked entries remain, they are removed too, so locked
    /// entries never stay on without their editable first entry. An empty list also satisfies All,
    /// and clearing it then does nothing.
    /// </summary>
    private void ClearListIfAllEntriesAreNotEditable(ObservableUserSelectionList list)
    {
        if (list.OfType<ArticleViewModel>().ToList()
            .All(x => !x.IsEditable.YesChecked))
        {
            ClearArticleList(list);
        }
    }

    /// <summary>
    /// Checks if buffer modules can be added.
    /// </summary>
    /// <returns>True if buffer module can be aded, otherwise false.</returns>
    private bool CanBufferModulesBeAdded()
    {
        // Example: a 24 V supply whose device type ids lack the id checked below yields true; a
        // non-24 V supply, or one that has that id, yields false.
        var selectedPowerSupplyMlfb = StructureHelper.GetSelectedPowerSupply(Core.Model);
        var isDc24VPowerSupply = _serviceWrapper.Dc24VoltCalculationService.IsDc24VPowerSupply(selectedPowerSupplyMlfb);
        var deviceTypeIdsForArticle = _serviceWrapper.ProductService
            .GetDeviceTypeIdsForArticle(selectedPowerSupplyMlfb, EditionsFilterMode.Use).ToList();
            
        return isDc24VPowerSupply && !deviceTypeIdsForArticle.Contains("SitopDcConverter");
    }

    private UserSelectionConfiguratorOptionalBool GetDcUsvRequestedOption() =>
        StructureHelper.GetDcUsvRequestedOption(Core.Model);

    /// <summary>
    /// Units is cleared before the new element is created, so the list holds at most one UPS entry.
    /// Clear and create run in one transaction.
    /// </summary>
    private void CreateUpsInModel(IUpsArticle upsArticle)
    {
        Core.OpenTransaction();
        ClearArticleList(Units);
        var upsListElement = Units.CreateNewElement();
        // Uses Core from the base class, while ClearArticleList works through the _core field;
        // both are set from the same constructor argument.
        var upsArticleViewModel = new ArticleViewModel(Core, upsListElement);
        upsArticleViewModel.Refresh();
        InitArticleViewModel(upsArticle, upsArticleViewModel, true);

        Core.CloseTransaction();
    }
        
    /// <summary>
    /// The view models are copied with ToList first, so the loop does not enumerate the live list
    /// while its elements are removed from the model. Each view model is reset after its model
    /// element is removed.
    /// </summary>
    public void ClearArticleList(ObservableUserSelectionList list)
    {
        foreach (var item in list.OfType<ArticleViewModel>().ToList())
        {
            _core.RemoveListElement(item.ListElementModel);
            item.Reset();
        }
    }
        
    /// <summary>
    /// Unlike SetArticleProperties, this keeps the source Count and does not clear accessories
    /// first; it is used on freshly created elements.
    /// </summary>
    private static void InitArticleViewModel(IUpsArticle source, ArticleViewModel target,
        bool isEditable)
    {
        target.ArticleNumberOption.SelectedValue = source.ArticleNumber;
        target.ArticleCountOption.SelectedValue = source.Count;

        target.SubUserSelectionOption.SelectedValue = source.SubUserSelection;

        target.AddAccessories(source.Accessories);

        target.IsEditable.YesChecked = isEditable;
    }

    /// <summary>
    /// Checks if DC UPS configurator can be opened.
    /// </summary>
    /// <returns>True if DC UPS configurator can be opened, otherwise false.</returns>
    private bool OnCreateUpsCommandCanExecute()
    {
        // Enabled only when no UPS is in Units and the selected supply's output current is at
        // least 5 A. Example: a 3 A supply stays disabled; a 10 A supply is enabled until a UPS
        // has been added.
        var selectedPowerSupplyMlfb = StructureHelper.GetSelectedPowerSupply(Core.Model);
        var outputCurrent = _serviceWrapper.ProductService
            .GetArticlePropertyValue(selectedPowerSupplyMlfb, "OutputCurrent");
        return !Units.Any() && outputCurrent >= ValueWithUnit.Create(5, Unit.Ampere);
    }
        
    /// <summary>
    /// Sets the UPS properties.
    /// </summary>
    private void OnCreateUpsCommandExecute() => OpenDcUpsAssistant();

    /// <summary>
    /// Used both for creating and for editing the DC UPS; in both cases the assistant opens in
    /// insert mode on a device rebuilt from the stored properties.
    /// </summary>
    private void OpenDcUpsAssistant()
    {
        var device = CreateDummyDeviceForEditingInAssistant();
        CreateUpsAssistantPresenter()
            .OpenModal(device, AssistantMode.InsertNew);
    }

    /// <summary>
    /// Defaults are applied before the stored properties are restored, so values already kept in
    /// the model override the defaults, and an earlier configuration reopens with its previous
    /// settings.
    /// </summary>
    private Device CreateDummyDeviceForEditingInAssistant()
    {
        var dcUps = new Device("Dummy", "SitopSystem");

        // set default properties
        DevicePropertiesHelper.SetDefaultDeviceProperties(_serviceWrapper.ProductService, dcUps, "DcUps");

        UpsPropertyStorageHelper.RestoreDcUpsProperties(dcUps, _core.Model);
        return dcUps;
    }

    private ConfiguratorPresenter CreateUpsAssistantPresenter()
    {
        var productService = _serviceWrapper.ProductService;
        var popupService = _serviceWrapper.PopupService;
        var textProvider = _serviceWrapper.TextProvider;
        // OnConfigurationChanged is passed as the callback through which the assistant reports its
        // result and device; that is the only path by which assistant results reach this page.
        var configuratorPresenter = new ConfiguratorPresenter(
            popupService,
            productService,
            textProvider,
            _psuItemViewModelFactory,
            _serviceWrapper.Configuration,
            OnConfigurationChanged,
            _serviceWrapper.CommercialService,
            _serviceWrapper.InfoWaitingPopUpService,
            _serviceWrapper.DialogService,
            _serviceWrapper.PrintManager,
            _mlfbFormatterProvider,
            _serviceWrapper.LocaleAppComponent,
            _dcUpsTechnicalCompareService);
        return configuratorPresenter;
    }
       
    /// <summary>
    /// Builds the factory that the result area and the assistant presenter use for configuration
    /// item view models. The productService, popupService and textProvider parameters are passed
    /// in, while other services come from _serviceWrapper.
    /// </summary>
    private IConfigurationItemViewModelFactory CreateConfigurationItemViewModelFactory(IProductService productService,
        IPopupService popupService, ITextProvider<string> textProvider)
    {
        var informationHelper = new InformationHelper(_serviceWrapper.GlobalSolutionGraph);
        var comparisonFactory = new ComparisonFactory(productService, _serviceWrapper.CommercialService,
            textProvider, _serviceWrapper.LocaleAppComponent);
        var priceLoader = new PriceLoader(_serviceWrapper.CommercialService, textProvider);
        var dcUpsServiceWrapper = new DcUpsServiceWrapper(popupService, _serviceWrapper.DialogService, _serviceWrapper.Configuration,
            _serviceWrapper.PrintManager, _serviceWrapper.InfoWaitingPopUpService, productService, textProvider);

        return new ConfigurationItemViewModelFactory(informationHelper, dcUpsServiceWrapper, comparisonFactory,
            priceLoader, _serviceWrapper.DialogService, _serviceWrapper.PopupService,
            _dcUpsTechnicalCompareService);
    }

    private void OnConfigurationChanged(ConfiguratorResult result, Device device)
        => UpdateConfigurationResult(result, device);

    /// <summary>
    /// Updates the configuration result after the DC UPS configurator pop up was closed.
    /// </summary>
    /// <param name="result">The result of the dc ups assistant.</param>
    /// <param name="device">The device that holds the configured properties.</param>
    public void UpdateConfigurationResult(ConfiguratorResult result, Device device)
    {
        // Properties are stored first, so a later assistant run or a page restore can read the
        // configuration type, buffer time and recharge time back from the model.
        UpsPropertyStorageHelper.StoreDcUpsProperties(device, _core.Model, result.ConfigurationType, result.BufferTime, result.RechargeTime);

        UpdateResultArea(result.MainModule, result.Battery, result.BufferTime, result.RechargeTime);

        // The main module always gets count 1. A battery, if one was proposed, becomes its single
        // accessory and keeps the proposed order quantity.
        var mainModule = new UpsArticle
        {
            ArticleNumber = result.MainModule.Mlfb,
            Count = 1
        };

        if (result.Battery != null)
        {
            var battery = new UpsArticle
            {
                ArticleNumber = result.Battery.Mlfb,
                Count = result.Battery.ProposedOrderQuantity,
                Accessories = []
            };

            mainModule.Accessories = battery.Yield();
        }

        // Writing into Units replaces any previous UPS entry, which makes editing an existing UPS
        // a plain overwrite.
        CreateUpsInModel(mainModule);

        // Restore header
        Refresh();
    }

    private void UpdateResultArea(Article mainModule, Article battery, ValueWithUnit bufferTime, ValueWithUnit rechargeTime)
    {
        // The result area content is replaced as a whole by the items for the main module and the
        // optional battery.
        var configurationItems = _psuItemsProvider.GetConfigurationItem(mainModule, battery).ToList();
        
        ResultAreaViewModel.UpdateContent(configurationItems);
        
        // Children are searched breadth first at every depth for the result article whose id
        // equals the main module's id; that entry gets the edit and remove buttons wired to the DC
        // UPS commands.
        var articleViewModel = ResultAreaViewModel
            .ConfiguredComponents.BreadthFlatten(c => c.Children)
            .OfType<ResultArticleViewModel>()
            .FirstOrDefault(item => item.Article.Id.Equals(mainModule.Id));

        if (articleViewModel != null)
        {
            articleViewModel.ContentRightOfHeader = new DcUpsConfigurationButtonViewModel(
                EditDcUsvCommand, RemoveDcUsvCommand);
        }
        
        // Only top-level groups are checked, and the first one gets the buffer and recharge time
        // display. If there is no group, the times are not shown.
        var groupViewModel = ResultAreaViewModel
            .ConfiguredComponents.OfType<GroupViewModel>()
            .FirstOrDefault();
        
        if (groupViewModel != null)
        {
            groupViewModel.ContentRightOfHeader = new DcUpsConfigurationTimesViewModel(bufferTime, rechargeTime);
        }
    }

    /// <summary>
    /// Called when edit is executed.
    /// </summary>
    /// <param name="articleViewModel">The UpsArticleViewModel that should be edited.</param>
    private void OnEditCommandExecute(ArticleViewModel articleViewModel)
    {
        // Preselects the popup with the chosen entry's sub user selection. After OK the whole
        // buffer list is cleared and rebuilt from the popup result, so editing replaces every
        // entry, locked ones included.
        var bufferModule = GetBufferModulePopupWithPreSelection(articleViewModel.SubUserSelectionOption.SelectedValue);

        var result = _serviceWrapper.PopupService?.ShowModal<BufferModuleConfigurationPopupView>(bufferModule);

        if (result is not { ResultState: PopupCloseStates.ClosedByOk })
        {
            return;
        }

        var modules = result.ResultInfos as IEnumerable<IUpsArticle>;
        ClearArticleList(BufferModulesUnits);
        AddBufferModules(modules, BufferModulesUnits, true);
    }

    private void OnEditDcUsvCommandExecute() => OpenDcUpsAssistant();

    /// <summary>
    /// Called when remove is executed.
    /// </summary>
    /// <param name="articleViewModel">The UpsArticleViewModel that should be removed.</param>
    private void OnRemoveCommandExecute(ArticleViewModel articleViewModel)
    {
        if (articleViewModel == null)
        {
            return;
        }

        // Only entries whose tree id contains the buffer module list name are handled, so this
        // command cannot remove UPS entries from Units.
        if (!articleViewModel.ListElementModel.TreeId.Contains("BufferModulesUnits"))
        {
            return;
        }

        // Removing a buffer module also resets the buffer inputs: the load option is cleared and
        // the buffer time option is set to 0.1.
        StructureHelper.GetBufferLoadOption(_core.Model).ClearValue();
        StructureHelper.GetBufferTimeInSecondsOption(_core.Model).Value = 0.1;

        _core.RemoveListElement(articleViewModel.ListElementModel);
        articleViewModel.Reset();
        // After the editable first entry is removed, its locked follow-up entries are cleared as
        // well.
        ClearListIfAllEntriesAreNotEditable(BufferModulesUnits);

        Refresh();
    }

    private void OnRemoveDcUsvCommandExecute()
    {
        RemoveConfiguredComponents();
        OnPropertyChanged(nameof(ShowAddButton));
    }

    private void RemoveConfiguredComponents()
    {
        // Returns early when no UPS exists, so removing twice, or turning off the request flag
        // with nothing configured, does nothing.
        if (Units.Count.Equals(0))
        {
            return;
        }
        
        ClearArticleList(Units);
        // The stored buffer and recharge times are cleared, so a later restore finds no times for
        // a removed UPS.
        StructureHelper.GetDcUpsDeviceProperty(_core.Model, "PowerFailureBridging.Properties.ConfiguredBufferTime").ClearValue();
        StructureHelper.GetDcUpsDeviceProperty(_core.Model, "PowerFailureBridging.Properties.ConfiguredRechargeTime").ClearValue();
        
        // Units is emptied and the result area is cleared directly as well, without rebuilding it.
        Units.Clear();
        ResultAreaViewModel.ConfiguredComponents.Clear();

        Refresh();
    }

    private void SetDcUsvRequestedOption(bool dcUsvRequested)
    {
        // If the model has no such option, the call does nothing, and any configured UPS is left
        // untouched.
        UserSelectionConfiguratorOptionalBool dcUsvRequestedOption = GetDcUsvRequestedOption();

        if (dcUsvRequestedOption == null)
        {
            return;
        }

        dcUsvRequestedOption.Value = dcUsvRequested;

        if (!dcUsvRequested)
        {
            RemoveConfiguredComponents();
        }
    }

    public override void Refresh()
    {
        // Captured before base.Refresh so that the check sees the state of both lists from before
        // that call; the restore and the subscription below run only when both were null at that
        // point.
        var initial = Units == null && BufferModulesUnits == null;

        base.Refresh();

        if (initial)
        {
            RestoreUpsConfigurationItems();
            // After this subscription, every change of the selected power supply empties the
            // result area through OnObjectChanged.
            StructureHelper.GetSelectedPowerSupplyOption(_core.Model).ObjectChanged += OnObjectChanged;
        }

        // Null-conditional calls, so Refresh does not throw if a command property has not been
        // set.
        CreateUpsCommand?.RaiseCanExecuteChanged();
        CreateBufferModulesCommand?.RaiseCanExecuteChanged();
        OnPropertyChanged(nameof(DcUsvRequested));
    }
        
    /// <summary>
    /// Only the displayed result area is cleared; the UPS entry in Units and the stored times stay
    /// in the model.
    /// </summary>
    private void OnObjectChanged(object sender, ObjectChangedEventArgs e)
    {
        ResultAreaViewModel.ConfiguredComponents.Clear();
    }

    /// <summary>
    /// Restores the entries inside the configured article list from the data model.
    /// </summary>
    private void RestoreUpsConfigurationItems()
    {
        // Only the first UPS entry and its first accessory are read, which matches how
        // CreateUpsInModel writes a single entry with at most one battery accessory.
        var firstUpsArticleViewModel = Units.OfType<ArticleViewModel>().FirstOrDefault();
        var firstAccessoryArticleViewModel = firstUpsArticleViewModel?.Accessories
            .OfType<ArticleViewModel>().FirstOrDefault();

        // Returns when there is no UPS entry or its count has no value, leaving the result area
        // unchanged.
        if (firstUpsArticleViewModel?.ArticleCountOption.SelectedValue == null)
        {
            return;
        }

        var mainModule = new Article(firstUpsArticleViewModel.ArticleNumberOption.SelectedValue)
            { ProposedOrderQuantity = firstUpsArticleViewModel.ArticleCountOption.SelectedValue.Value };
        var battery = firstAccessoryArticleViewModel != null
            ? new Article(firstAccessoryArticleViewModel.ArticleNumberOption.SelectedValue)
            {
                ProposedOrderQuantity = firstAccessoryArticleViewModel.ArticleCountOption.SelectedValue.Value
            }
            : null;

        // The stored times are read back as plain numbers and wrapped as seconds for the times
        // display in the result area.
        var propertyBufferTime = StructureHelper.GetDcUpsDeviceProperty(_core.Model,
            "PowerFailureBridging.Properties.ConfiguredBufferTime");
        var configuratorBufferTime = ValueWithUnit.Create(propertyBufferTime.Value, Unit.Second);

        var propertyRechargeTime = StructureHelper.GetDcUpsDeviceProperty(_core.Model,
            "PowerFailureBridging.Properties.ConfiguredRechargeTime");
        var configuratorRechargeTime = ValueWithUnit.Create(propertyRechargeTime.Value, Unit.Second);

        UpdateResultArea(mainModule, battery, configuratorBufferTime, configuratorRechargeTime);
    }
}
