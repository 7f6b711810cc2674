/*
 * View model for one ASI system composition. Its option properties are bound by name, through
 * attributes, to the composition's user-selection options, including the data coupling and power
 * supply options. Two commands edit the Slaves list. Modify opens the slave chooser inside a core
 * transaction and then either updates the given row or appends a new one. Remove deletes a row's
 * list element. The injected services are stored only so they can be passed on to the slave
 * chooser.
 */
using Cyravex.Base.Locale;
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
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;

using Microsoft.Practices.Prism.Commands;


namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.ViewModels;

public class AsiSystemViewModel : CompositionViewModel
{
    /// <summary>
    /// These fields are not used here except as constructor arguments for AsiSlaveChooserViewModel.
    /// </summary>
    private readonly Business.SelectionTool.Services.IProductService _productService;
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
    private readonly ICatalogInfosService _catalogInfosService;
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IStatisticsService _statisticsService;
    private readonly IUserSelectionService _userSelectionService;
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly IInfoWaitingPopUpService _waitingPopUpService;
    private readonly IDeviceFactoryService _deviceFactoryService;
    private bool _showDescription;

    public AsiSystemViewModel(IUserSelectionConfiguratorCore core,
                              UserSelectionConfiguratorComposition compositionModel,
                              Business.SelectionTool.Services.IProductService productService,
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
                              IDeviceFactoryService deviceFactoryService) : base(core, compositionModel)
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

        // Both commands take the row they act on. For modify, a null row means a new slave is
        // added.
        ModifyArticleCommand = new DelegateCommand<SlaveRowViewModel>(OnModifyArticleCommandExecute);
        RemoveArticleCommand = new DelegateCommand<SlaveRowViewModel>(OnRemoveArticleCommandExecute);
    }

    /// <summary>
    /// Each option attribute binds its property to the option with the given name; coupling and
    /// power supply type are shown as selections, while the MLFBs and master fields are shown as
    /// text.
    /// </summary>
    [UserSelectionTextOption("AsiDataCouplingType", OptionStringDisplayTypes.Select)]
    public TextOptionViewModel AsiDataCouplingTypeOption { get; set; }

    [UserSelectionTextOption("AsiMasterDeviceType", OptionStringDisplayTypes.Text)]
    public TextOptionViewModel AsiMasterDeviceTypeOption { get; set; }

    [UserSelectionTextOption("AsiMasterMlfb", OptionStringDisplayTypes.Text)]
    public TextOptionViewModel AsiMasterMlfbOption { get; set; }

    [UserSelectionTextOption("AsiDataDecouplingMlfb", OptionStringDisplayTypes.Text)]
    public TextOptionViewModel DataDecouplingMlfbOption { get; set; }

    /// <summary>
    /// Bound to the "ErrorMessage" option and shown with the error-message display type.
    /// </summary>
    [UserSelectionTextOption("ErrorMessage", OptionStringDisplayTypes.ErrorMessage)]
    public TextOptionViewModel ErrorMessageOption { get; set; }

    public DelegateCommand<SlaveRowViewModel> ModifyArticleCommand { get; }

    [UserSelectionTextOption("AsiPowerSupplyMlfb", OptionStringDisplayTypes.Text)]
    public TextOptionViewModel PowerSupplyMlfbOption { get; set; }

    [UserSelectionTextOption("AsiPowerSupplyType", OptionStringDisplayTypes.Select)]
    public TextOptionViewModel PowerSupplyTypeOption { get; set; }

    public DelegateCommand<SlaveRowViewModel> RemoveArticleCommand { get; }

    public bool ShowDescription
    {
        // The setter raises PropertyChanged on every assignment, even when the value is unchanged.
        get => _showDescription;
        set
        {
            _showDescription = value;
            RaisePropertyChanged(nameof(ShowDescription));
        }
    }

    /// <summary>
    /// Bound to the "Slaves" list; each row is wrapped in a SlaveRowViewModel when the commands act
    /// on it.
    /// </summary>
    [UserSelectionList("Slaves")]
    public ObservableUserSelectionList Slaves { get; set; }

    private void OnModifyArticleCommandExecute(SlaveRowViewModel module)
    {
        // The transaction is opened before the chooser is shown and closed after it, whether or
        // not anything was picked, so the list changes made here fall inside it.
        Core.OpenTransaction();

        // The chooser pre-selects the row's current MLFB and count, and the count falls back to 1
        // when there is no row or no count value. Constructing the chooser shows the popup, so its
        // Result is ready on the next line.
        AsiSlaveChooserViewModel chooser = new(_productService, _dialogService, _popupService, _textAppComponent, _localeAppComponent, _settings, _textProvider, _commercialService, _technicalCompareService, _messenger, _solutionGraph, _stateMachineClientBusiness, _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService, _waitingPopUpService, _deviceFactoryService, module?.MlfbOption?.SelectedValue, module?.CountOption?.SelectedValue ?? 1);
        // A null Result means the popup was cancelled or nothing with an MLFB was chosen, so the
        // list is left as it was.
        if(chooser.Result != null)
        {
            if(module != null)
            {
                module.UpdateSlaves(chooser.Result);
            }
            else
            {
                // A new list element is created, wrapped in a row and refreshed, and then
                // UpdateSlaves writes the chosen MLFB, accessories and count to it.
                SlaveRowViewModel newSlave = new(Core, Slaves.CreateNewElement());
                newSlave.Refresh();
                newSlave.UpdateSlaves(chooser.Result);
            }
        }

        Core.CloseTransaction();
    }

    private void OnRemoveArticleCommandExecute(SlaveRowViewModel module)
    {
        // A null row is ignored.
        if(module == null)
        {
            return;
        }

        // The row's list element is removed through the core directly; unlike modify, no
        // transaction is opened around this call.
        Core.RemoveListElement(module.ListElementModel);
    }
}
