/*
 * Presents the controller's search result of suitable linear motor base types as a list and starts
 * configuration for the chosen one. Initialize sets up the error and filter view models,
 * subscribes to the list and configuration-state events, starts the controller and creates the
 * commands, and Deinitialize undoes this. Each list change refreshes navigation, filter count,
 * sorting and state, then rebuilds the item view models when data can be shown. Selecting a motor
 * disables the select button and hands the matching base type to the controller, after which
 * configuration state events block or release user input and re-enable the button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Desktop.Motor.UI.Frontend.LinearMotor.Models;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LinearMotor;

namespace Desktop.Motor.UI.Frontend.LinearMotor.ViewModels;

 public sealed class LinearMotorListViewModel : BaseTypeListViewModelBase<LinearMotorBaseTypeListItemViewModel>
 {
	 private LinearMotorProductFilterViewModel _filterViewModel;

	 public ILinearMotorBaseTypeListController Controller { get; }

	 private ISizerPluginPopUpService PluginPopupService { get; }

	 public LinearMotorProductFilterViewModel FilterViewModel
	 {
		 get => _filterViewModel;
		 set => SetProperty(ref _filterViewModel, value);
	 }

	 /// <summary>
	 /// The controller must not be null; the filter view model is built here from its product
	 /// filter controller and update context handler but is initialized only in Initialize.
	 /// </summary>
	 public LinearMotorListViewModel(ILinearMotorBaseTypeListController controller,
	     IAxis axis, IChangeObserver changeObserver,
	     IStatisticService statisticService, ISizerNavigationService navigationService, ISizerModuleNameResolver moduleNameResolver
	     , ISizerGlobalization globalization, ISizerPluginPopUpService pluginPopupService, ISizerLogger logger) : base(axis, changeObserver, globalization, statisticService, navigationService, moduleNameResolver, logger)
	 {
		 ArgumentNullException.ThrowIfNull(controller);
		 Controller = controller;

		 PluginPopupService = pluginPopupService;
		 BaseTypeListErrorViewModel = new BaseTypeListErrorViewModel(NavigationService, ModuleNameResolver);

		 _filterViewModel = new LinearMotorProductFilterViewModel(controller.ProductFilterController, Controller.ControllerUpdateContextHandler);
	 }

	 protected override void SetBaseTypeListSortingCriteria(SortingCriteria value)
	 {
		 Controller.SetBaseTypeListSortingCriteria(value);
	 }

	 protected override bool IsAnyMotorBaseTypeSelected()
	 {
		 return SelectedMotorBaseType is not null;
	 }

	 protected override int GetSuitableMotorActiveFilterCount()
	 {
		 return Controller.ActiveFilterCount;
	 }

	 /// <summary>
	 /// Does nothing when there is no selection, the selection has no base type, or the search
	 /// result holds no base types.
	 /// </summary>
	 protected override void OnSelectMotorCommandExecute()
	 {
		 if (SelectedMotorBaseType is null || SelectedMotorBaseType.MotorBaseType is null || !IsDataAvailable)
		 {
			 return;
		 }

		 // The button stays disabled until the configuration service reports a finished state
		 // in OnStartConfigurationServiceStateChanged.
		 SelectMotorButtonIsEnabled = false;

		 // The entry is taken from the controller's current service result by matching DataId;
		 // FirstOrDefault yields null when nothing matches, and then no configuration is started.
		 var result = Controller.FindSuitableLinearMotorsControllerStrategyResult.ServiceResult.LinearMotorBaseTypes.FirstOrDefault(
		     x => x.DataId.Equals(SelectedMotorBaseType.MotorBaseType.DataId));
		 if (result is not null)
		 {
			 Controller.SetBaseTypeSolution(result);
		 }
	 }

	 /// <summary>
	 /// A successful search without base types shows the no-products message with the result's
	 /// context flags.
	 /// </summary>
	 protected override void OnStateChanged_ServiceSucceeded()
	 {
		 if (IsDataAvailable)
		 {
			 return;
		 }

		 ShowMsgNoMotorProductsAvailable(ContextFlags);
	 }

	 protected override SearchServiceState GetFindSuitableMotorsState()
	 {
		 return Controller.GetBaseTypeListServiceState;
	 }

	 protected override int GetSuitableMotorProgress()
	 {
		 return Controller.Progress;
	 }

	 protected override SortingCriteria GetBaseTypeListSortingCriteria()
	 {
		 return Controller.GetBaseTypeListSortingCriteria();
	 }

	 /// <summary>
	 /// The commands are created after Controller.Initialize, and the select button is enabled
	 /// last.
	 /// </summary>
	 public override void Initialize()
	 {
		 SortingVisible = true;
		 SortingCriteriaList = SortingCriteriaProvider.GetSortingCriteria4LinearMotor();

		 BaseTypeListErrorViewModel.Initialize();
		 FilterViewModel.Initialize();

		 Controller.MotorBaseTypeListChanged += OnBaseTypesChanged;
		 Controller.StartConfigurationServiceStateChanged += OnStartConfigurationServiceStateChanged;
		 Controller.Initialize();

		 DeleteAllFilterCommand = new DelegateCommand(OnDeleteAllFilterCommandExecute, OnDeleteAllFilterCommandCanExecute);
		 FilterCommand = new DelegateCommand(OnFilterCommandExecute, OnFilterCommandCanExecute);
		 SelectMotorCommand = new DelegateCommand(OnSelectMotorCommandExecute, OnSelectMotorCommandCanExecute);

		 SelectMotorButtonIsEnabled = true;
	 }

	 /// <summary>
	 /// The controller is deinitialized before its handlers are detached, so events it raises
	 /// synchronously during shutdown still reach this view model.
	 /// </summary>
	 public override void Deinitialize()
	 {
		 Controller.Deinitialize();
		 Controller.MotorBaseTypeListChanged -= OnBaseTypesChanged;
		 Controller.StartConfigurationServiceStateChanged -= OnStartConfigurationServiceStateChanged;

		 BaseTypeListErrorViewModel.Deinitialize();
		 FilterViewModel.Deinitialize();
	 }

	 public override NavigationInformation GetNavigationInformation()
	 {
		 return Controller.NavigationInformation;
	 }

	 protected override void OnBaseTypesChanged(object sender, EventArgs e)
	 {
		 Update();
	 }

	 /// <summary>
	 /// Navigation, filter count, sorting and state are refreshed on every change; the list itself
	 /// is rebuilt only when data exists and neither busy nor progress display is active, otherwise
	 /// MotorBaseTypes keeps its previous value.
	 /// </summary>
	 private void Update()
	 {
		 UpdateNavigationInformation();
		 UpdateActiveFilterCount();
		 UpdateSortingCriteria();

		 OnStateChanged(this, EventArgs.Empty);

		 if (!IsDataAvailable || BaseTypeListIsBusy || ProgressIsVisible)
		 {
			 return;
		 }

		 var list = new List<LinearMotorBaseTypeListItemViewModel>();
		 // Null entries are skipped; each item gets a UI model and is initialized before being
		 // added.
		 foreach (var baseTypeData in Controller.FindSuitableLinearMotorsControllerStrategyResult.ServiceResult.LinearMotorBaseTypes)
		 {
			 if (baseTypeData == null)
			 {
				 continue;
			 }

			 var uiModel = new LinearMotorUiBaseTypeModel(baseTypeData, Globalization);
			 var viewModel = new LinearMotorBaseTypeListItemViewModel(uiModel, false, false, Axis, ChangeObserver, null, 
				 cultureInfo: System.Globalization.CultureInfo.CurrentCulture,
				 startConfiguration: null, getUpdatedSelectedMotorBaseType: null, auxiliaryInterfacesFactory: null, configInputBuilderFactory: null,
				 logger: Logger,
				 statisticService: StatisticService);
			 viewModel.Initialize();
			 list.Add(viewModel);
		 }

		 // Only a count of exactly 50 adds the trailing item. Example: 50 built items give 51
		 // entries, while 49 add none; skipped null entries lower the count.
		 if (list.Count == 50)
		 {
			 // Adds 'More' item to the list
			 list.Add(new LinearMotorBaseTypeListItemViewModel(true));
		 }

		 MotorBaseTypes = list;
	 }

	 protected override void OnDeleteAllFilterCommandExecute()
	 {
		 // The base reset runs first, then the product filters are cleared and written to the
		 // adapter.
		 base.OnDeleteAllFilterCommandExecute();

		 _filterViewModel.DeleteAllProductFiltersAndSetToAdapter();
	 }

	 /// <summary>
	 /// False when there is no service result or it holds no base types.
	 /// </summary>
	 private bool IsDataAvailable
	 {
		 get
		 {
			 var serviceResult = Controller.FindSuitableLinearMotorsControllerStrategyResult.ServiceResult;
			 return serviceResult is not null && serviceResult.LinearMotorBaseTypes.Any();
		 }
	 }

	 /// <summary>
	 /// Falls back to a new default flags object when there is no service result.
	 /// </summary>
	 private ContextFlagsForFindSuitableServices ContextFlags => Controller.FindSuitableLinearMotorsControllerStrategyResult.ServiceResult?.ContextFlags ?? new ContextFlagsForFindSuitableServices();

	 /// <summary>
	 /// Ignores state changes while no base type is selected. Pending and running states block
	 /// input; failure shows an error box, then releases input and re-enables the select button;
	 /// Initial and every other state release input and re-enable it.
	 /// </summary>
	 private void OnStartConfigurationServiceStateChanged(object sender, EventArgs e)
	 {
		 if (_selectedMotorBaseType is null)
		 {
			 return;
		 }

		 switch (Controller.StartConfigurationServiceState)
		 {
			 case SearchServiceState.Pending:
			 case SearchServiceState.ServiceIsRunning:
				 // Input stays blocked until a finished state arrives; a successful finish is
				 // handled by the default case.
				 PluginPopupService?.BlockUserInput();
				 break;
			 
			 case SearchServiceState.ServiceFailed:
				 var errorMessageBoxDefinition = new SizerMessageBoxDefinition
				 {
					 FooterButtons = SizerMessageBoxFooterButtons.Ok,
					 Icon = SizerMessageBoxIcons.Error,
					 Message = "ID_ConfigurationErrorSelectBaseTypeMessage",
					 Title = "ID_ConfigurationErrorMessageBoxTitle"
				 };

				 PluginPopupService?.ShowMessageBox(errorMessageBoxDefinition);
				 PluginPopupService?.ReleaseUserInput();
				 SelectMotorButtonIsEnabled = true;
				 break;

			 case SearchServiceState.Initial:
				 PluginPopupService?.ReleaseUserInput();
				 SelectMotorButtonIsEnabled = true;
				 break;
			 
			 default:
				 PluginPopupService?.ReleaseUserInput();
				 SelectMotorButtonIsEnabled = true;
				 return;
		 }
	 }
}
