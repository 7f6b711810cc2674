/*
 * Page view model where the user picks, changes or removes the power supply. Creating opens a
 * chooser dialog inside a core transaction and writes the chosen main article number into the
 * PowerSupplies option. Editing and removing first ask the PsuSwitchWarning shared with the
 * consumers page. Option changes and refreshes also raise a change notification for HasErrors.
 */
using System.ComponentModel;
using System.Windows.Input;
using Cyravex.Base;
using Cyravex.Base.Services.Formatters;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.Catalog;
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.Business;
using Cyravex.Business.Configuration;
using Cyravex.ComponentModel;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels;

internal class PowerSuppliesPageViewModel : PsuPageViewModel
{
    #region Fields

    /// <summary>
    /// The same instance MasterViewModel passes to the consumers page. Its ShouldProceed result
    /// gates both editing and removing.
    /// </summary>
    private readonly PsuSwitchWarning _psuSwitchWarning;
    private readonly Core.ServiceWrapper _serviceWrapper;
    private readonly ITextAppComponent _textAppComponent;
    private readonly IAppSettings _appSettings;
    private readonly ITextProvider<string> _textProvider;
    private readonly ICommercialService _commercialService;
    private readonly ITechnicalCompareService _technicalCompareService;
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
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IProductService _productService;

    #endregion Fields


    #region Constructors

    /// <summary>
    /// Most of these services are stored only so CreatePsu can forward them to the
    /// PowerSupplyChooserViewModel. The commands are bound to private handlers that need no command
    /// parameter.
    /// </summary>
    public PowerSuppliesPageViewModel(
        IUserSelectionConfiguratorCore core,
        UserSelectionConfiguratorComposition compositionModel,
        Core.ServiceWrapper serviceWrapper,
        PsuSwitchWarning psuSwitchWarning,
        IProductService productService,
        ITextAppComponent textAppComponent,
        ILocaleAppComponent localeAppComponent,
        IAppSettings appSettings,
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
        IDeviceFactoryService deviceFactoryService)
        : base(core, compositionModel, "PsuAssistant", null)
    {
        _serviceWrapper = serviceWrapper;
        CreatePsuCommand = new DelegateCommand(CreatePsu);
        EditPsuCommand = new DelegateCommand(EditPsu);
        RemovePsuCommand = new DelegateCommand(RemovePsu);
        _psuSwitchWarning = psuSwitchWarning;
        _textAppComponent = textAppComponent;
        _localeAppComponent = localeAppComponent;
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
        _productService = productService;
    }

    #endregion Constructors

    #region Properties

    [UserSelectionTextOption("InformationDisclaimer48V", OptionStringDisplayTypes.Information, false)]
    public TextOptionViewModel Disclaimer48VOption { get; set; }

    /// <summary>
    /// Supplies the AvailableValues passed to the catalog provider in CreatePsu.
    /// </summary>
    [UserSelectionOptionData("PsuAssistant.PowerSupplies.SelectPowerSupply", NameTextKey = "PsuAssistant.AddPowersupply")]
    [UserSelectionTextOption("AvailablePowerSupplies", OptionStringDisplayTypes.AvailablePowerSupplies, false)]
    public TextOptionViewModel AvailablePowerSupplies { get; set; }

    public ICommand CreatePsuCommand { get; set; }

    public override bool DisableIfInvisible => false;

    public ICommand EditPsuCommand { get; set; }

    /// <summary>
    /// Its SelectedValue holds the chosen supply's article number. CreatePsu and RemovePsu write
    /// it, and MasterViewModel reads it to test for a PSU8600.
    /// </summary>
    [UserSelectionOptionData("PsuAssistant.PowerSupplies.SelectPowerSupply")]
    [UserSelectionTextOption("SelectedPowerSupply", OptionStringDisplayTypes.SelectedPowerSupply, false)]
    public TextOptionViewModel PowerSupplies { get; set; }

    public ICommand RemovePsuCommand { get; set; }

    [UserSelectionTextOption("TotalConsumptionPlusReserveString", OptionStringDisplayTypes.Summary, false)]
    public TextOptionViewModel TotalConsumptionPlusReserveString { get; set; }

    #endregion Properties

    #region Methods

    /// <summary>
    /// The catalog provider is built from the current selection and the available values. The
    /// chooser's Result is read right after it is constructed. A null Result leaves the selection
    /// unchanged, but the transaction is still closed.
    /// </summary>
    private void CreatePsu()
    {
        Core.OpenTransaction();
        var powerSupplyCatalogProvider = new PowerSupplyCatalogProvider(_serviceWrapper.ProductService, PowerSupplies.SelectedValue, AvailablePowerSupplies.AvailableValues);
        var dialog = new PowerSupplyChooserViewModel(powerSupplyCatalogProvider, _serviceWrapper.DialogService, _serviceWrapper.PopupService, _productService, _textAppComponent, _localeAppComponent ,_appSettings, _textProvider, _commercialService, _technicalCompareService, _messenger, _solutionGraph, _stateMachineClientBusiness, _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService, _waitingPopUpService, _deviceFactoryService);

        if (dialog.Result != null)
        {
            // Only the main article number of the result is stored, not the whole result object.
            PowerSupplies.SelectedValue = dialog.Result.MainArticleMlfb;
        }

        Core.CloseTransaction();
    }

    /// <summary>
    /// Edit reuses the create path, so it differs only in asking the switch warning first.
    /// Declining leaves the selection and transaction untouched.
    /// </summary>
    private void EditPsu()
    {
        if (!_psuSwitchWarning.ShouldProceed()) return;

        CreatePsu();
    }

    /// <summary>
    /// Any option change can affect errors, so HasErrors is re-announced after the base handling.
    /// </summary>
    protected override void OnOptionChanged(object sender, PropertyChangedEventArgs e)
    {
        base.OnOptionChanged(sender, e);
        OnPropertyChanged(nameof(HasErrors));
    }

    /// <summary>
    /// Re-announces HasErrors after the base refresh, so bound error indicators update.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        OnPropertyChanged(nameof(HasErrors));
    }

    /// <summary>
    /// Runs after the same warning check as editing. It writes a fixed article value into the
    /// selection within a transaction rather than clearing the selection.
    /// </summary>
    private void RemovePsu()
    {
        if (!_psuSwitchWarning.ShouldProceed()) return;

        Core.OpenTransaction();
        PowerSupplies.SelectedValue = "TST_0000012";
        Core.CloseTransaction();
    }

    #endregion Methods
}
