/*
 * Provides the list row for one selective hedging unit: a module, given by its article number, and
 * the consumers assigned to it. The module is picked from a catalog presenter shown in a modal
 * popup, and the consumers are picked in a separate consumers chooser popup. Refresh is where
 * everything is brought back in step with the model: it raises ModuleOption and ModuleExists,
 * rebuilds Consumers from the model, and makes the four commands query their CanExecute again.
 * Most injected services are only stored here so they can be passed on to CatalogPresenterFactory.
 */
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.Views.Popups;
using System;
using Microsoft.Practices.Prism.Commands;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.ComponentModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Consumers;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Popups;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.Catalog;
using static Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.Constants;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Messaging;
using Cyravex.Logging;
using Cyravex.Base.Windows.Prism.Views;
using Cyravex.Business;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;
using Microsoft.Practices.Prism.Mvvm;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.SelectiveHedging
{
  internal class ModuleConsumersUnitViewModel : ListElementViewModel
  {
    /// <summary>
    /// Passed to ModuleConsumerCatalogProvider, so it helps decide which catalog the module is
    /// chosen from.
    /// </summary>
    private readonly Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.Constants.SelectiveHedgingTypes _selectiveHedgingType;
    /// <summary>
    /// This and most of the services below are only forwarded to CatalogPresenterFactory in
    /// GetCatalogPresenter; _popupService also shows both popups, and _productService and
    /// _applicationMode also go to the consumers chooser.
    /// </summary>
    private readonly IDialogService _dialogService;
    /// <summary>
    /// Created lazily by Consumers and refilled by UpdateConsumers on every Refresh, so it is a
    /// snapshot of the model rather than the model itself.
    /// </summary>
    private ObservableCollection<Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Consumers.ConsumerViewModel> _consumers;
    private readonly IPopupService _popupService;
    private readonly IProductService _productService;
    private readonly ITextAppComponent _textAppComponent;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IAppSettings _appSettings;
    private readonly Cyravex.Text.ITextProvider<string> _textProvider;
    private readonly ICommercialService _commercialService;
    private readonly Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service.ITechnicalCompareService _technicalCompareService;
    private readonly IMessenger _messenger;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
    private readonly IGroupService _groupService;
    private readonly ICatalogInfosService _catalogInfosService;
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IStatisticsService _statisticsService;
    private readonly Cyravex.Talnedor.Base.UserSelection.Engine.Core.IUserSelectionService _userSelectionService;
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting.IInfoWaitingPopUpService _waitingPopUpService;
    private readonly IDeviceFactoryService _deviceFactoryService;
    private bool _showDescription;
    private readonly Cyravex.Business.App.IApplicationMode _applicationMode;

    public bool ModuleEditable { get; set; } = true;
    public bool UnitRemovable { get; set; } = true;

    public ModuleConsumersUnitViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement rowModel,
      SelectiveHedgingTypes selectiveHedgingType, IDialogService dialogService, IPopupService popupService, IProductService productService,
      ITextAppComponent textAppComponent, ILocaleAppComponent localeAppComponent, IAppSettings appSettings,
      Cyravex.Text.ITextProvider<string> textProvider, ICommercialService commercialService,
      Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service.ITechnicalCompareService technicalCompareService,
      IMessenger messenger, ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness,
      IGroupService groupService, ICatalogInfosService catalogInfosService, IAccessoryTypeService accessoryTypeService,
      IStatisticsService statisticsService, Cyravex.Talnedor.Base.UserSelection.Engine.Core.IUserSelectionService userSelectionService,
      IChangeTrackingService changeTrackingService, Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting.IInfoWaitingPopUpService waitingPopUpService,
      IDeviceFactoryService deviceFactoryService, Cyravex.Business.App.IApplicationMode applicationMode) : base(core, rowModel)
    {
      _selectiveHedgingType = selectiveHedgingType;
      _dialogService = dialogService;
      _productService = productService;
      _popupService = popupService;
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
      _textAppComponent = textAppComponent;
      _localeAppComponent = localeAppComponent;
      _applicationMode = applicationMode;

      // EditModule can always run; RemoveModule needs a module value and RemoveConsumers needs a
      // non-empty Consumers list, and both are checked again only when RefreshCommand raises
      // CanExecuteChanged.
      EditModuleCommand = new DelegateCommand(OnEditModuleCommandExecute,
        () => { return true; });

      EditConsumersCommand = new DelegateCommand(OnEditConsumersCommandExecute,
        OnEditConsumersCommandCanExecute);

      RemoveModuleCommand = new DelegateCommand(OnRemoveModuleCommandExecute,
        () => ModuleExists);

      RemoveConsumersCommand = new DelegateCommand(OnRemoveConsumersCommandExecute,
        () => ConsumersExists);
    }

    public ObservableCollection<ConsumerViewModel> Consumers => _consumers ?? (_consumers = new ObservableCollection<ConsumerViewModel>());

    /// <summary>
    /// Reads the snapshot collection, which is why UpdateConsumers raises a change notification for
    /// this property after each rebuild.
    /// </summary>
    public bool ConsumersExists => Consumers.Any();

    public DelegateCommand EditConsumersCommand { get; }

    public DelegateCommand EditModuleCommand { get; }

    /// <summary>
    /// True as soon as the article number option holds a value, whether or not any consumers are
    /// assigned.
    /// </summary>
    public bool ModuleExists => ModuleOption.HasValue;

    /// <summary>
    /// Decides which id UpdateConsumers uses to look up this unit's consumers: the composition's
    /// TreeId when Yes is checked, otherwise the option's own Id.
    /// </summary>
    [UserSelectionBoolOption("ModuleConsumersUnit.UseTreeId")]
    public YesNoOptionViewModel UseTreeId { get; set; }

    [UserSelectionTextOption("ModuleConsumersUnit.ArticleNumber")]
    public TextOptionViewModel ModuleOption { get; set; }

    public DelegateCommand RemoveConsumersCommand { get; }

    public DelegateCommand RemoveModuleCommand { get; }

    public bool ShowDescription
    {
      get { return _showDescription; }
      set
      {
        _showDescription = value;
        OnPropertyChanged(nameof(ShowDescription));
      }
    }

    /// <summary>
    /// Builds a catalog provider from the model, the hedging type and the current module value, and
    /// turns its meta infos into a presenter; it returns null if the factory throws, so callers
    /// must check for null.
    /// </summary>
    private Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.ICatalogPresenter
      GetCatalogPresenter()
    {
      var provider = new ModuleConsumerCatalogProvider(_productService, Core.Model, _selectiveHedgingType, ModuleOption.SelectedValue);

      ICatalogPresenter catalogPresenter = null;
      try
      {
        catalogPresenter = CatalogPresenterFactory.GetCatalogPresenter(provider.CreateCatalogMetaInfos(), _dialogService, _popupService, _productService, _textAppComponent, _localeAppComponent, _appSettings,
            _textProvider, _commercialService, _technicalCompareService, _messenger, _solutionGraph, _stateMachineClientBusiness, _groupService, _catalogInfosService,
            _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService, _waitingPopUpService, _deviceFactoryService);
      }
      catch (Exception ex)
      {
        // The exception is wrapped and logged instead of rethrown, so a failing catalog makes the
        // edit command return quietly.
        GLog.Error(this, new PsuAssistantException("Generate catalog presenter failed. Look at inner exception", ex));
      }

      return catalogPresenter;
    }

    private bool OnEditConsumersCommandCanExecute()
    {
      // Editing consumers is offered only while the model holds at least one consumer assigned to
      // a PSU.
      return StructureHelper.GetAllAssignToPsuConsumers(Core.Model).Any();
    }

    private void OnEditConsumersCommandExecute()
    {
      ShowConsumersChooser();
    }

    private void OnEditModuleCommandExecute()
    {
      var catalogPresenter = GetCatalogPresenter();

      if (catalogPresenter == null)
        return;

      var popupWrapper = new PopupServiceWrapperViewModel("PsuAssistant.SelectivityChooser.Header", catalogPresenter, _textAppComponent);

      // 016's wrapper closes with Undefined once the catalog finished; a missing popup service or
      // a popup the user closed returns without changing the module.
      PopupResult popupResult = _popupService?.ShowModal<PopupServiceWrapperView>(popupWrapper);
      if (popupResult?.ResultState != PopupCloseStates.Undefined || popupWrapper.CatalogResult == null)
        return;

      // FinalCatalogItem may be null, and then the module value is set to null.
      var mlfb = popupWrapper.CatalogResult.FinalCatalogItem?.Mlfb;

      ModuleOption.SelectedValue = mlfb;

      // No chooser is shown when there is nothing to assign or the unit already has consumers; for
      // example, swapping the module of a unit that holds two consumers keeps those two and only
      // refreshes.
      if (!EditConsumersCommand.CanExecute() || Consumers.Any())
      {
        Refresh();
        return;
      }

      // The chooser receives ModuleOption with the value just set, so consumers are assigned to
      // the new module.
      var consumersChooserPopupResult = ShowConsumersChooser();

      // The module is kept only if the chooser closes with the Accept state of its accept command.
      // Any other outcome, including a null result, clears the module again, so a new module does
      // not remain without consumers.
      if (consumersChooserPopupResult == null || consumersChooserPopupResult.ResultState != PopupCloseStates.Accept)
      {
        ModuleOption.ClearValue();
        Refresh();
      }
    }

    private void OnRemoveConsumersCommandExecute()
    {
      // The transaction groups the clearing of every consumer's assignment into one change; the
      // Refresh that follows rebuilds Consumers from the updated model.
      Core.OpenTransaction();
      Consumers.ForEach(item => item.SelectiveHedgingAssignment.ClearValue());
      Core.CloseTransaction();
      Refresh();
    }

    private void OnRemoveModuleCommandExecute()
    {
      // Only the module value is cleared here; consumer assignments are left as they are.
      ModuleOption.ClearValue();
      Refresh();
    }

    public override void Refresh()
    {
      // The order matters: Consumers is rebuilt before the commands are re-queried, because
      // RemoveConsumersCommand can run only while ConsumersExists is true.
      base.Refresh();
      OnPropertyChanged(nameof(ModuleOption));
      OnPropertyChanged(nameof(ModuleExists));
      UpdateConsumers();
      RefreshCommand();
    }

    private void RefreshCommand()
    {
      EditConsumersCommand?.RaiseCanExecuteChanged();
      EditModuleCommand?.RaiseCanExecuteChanged();
      RemoveModuleCommand?.RaiseCanExecuteChanged();
      RemoveConsumersCommand?.RaiseCanExecuteChanged();
    }

    private PopupResult ShowConsumersChooser()
    {
      var consumersChooserViewModel = new ConsumersChooserViewModel(Core, ModuleOption, _productService, _applicationMode);

      var popupResult = _popupService?.ShowModal<ConsumersChooserPopup>(consumersChooserViewModel);

      // Refresh runs whatever the popup result is, so changes made in the chooser appear even if
      // it was not accepted; the result is null when there is no popup service.
      Refresh();

      return popupResult;
    }

    private void UpdateConsumers()
    {
      Consumers.Clear();
      // Casting CompositionModel to UserSelectionConfiguratorBusinessObject throws an
      // InvalidCastException if the composition is of another type.
      var treeId = UseTreeId.YesChecked ? ((UserSelectionConfiguratorBusinessObject)ModuleOption.CompositionModel).TreeId : ModuleOption.Option.Id;
      // Each assigned consumer gets a view model from the model initializer, and OfType drops any
      // that are not ConsumerViewModel.
      var selectedConsumers = StructureHelper.GetAssignToSelectiveHedgingConsumers(Core.Model, treeId)
      .Select(item => Core.ModelInitializer.CreateNewListElementViewModel(Core, item))
      .OfType<ConsumerViewModel>();

      Consumers.Add(selectedConsumers);
      // Each new consumer row is refreshed so it shows the current values of its model.
      Consumers.ForEach(item => item.Refresh());
      OnPropertyChanged(nameof(ConsumersExists));
    }
  }
}
