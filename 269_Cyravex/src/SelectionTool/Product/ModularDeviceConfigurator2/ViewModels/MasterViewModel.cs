/*
 * Builds and tears down the configurator screen for the device that the business state machine
 * currently has selected. Refresh resolves that device and checks that the product application
 * service lists one of the two configurator modules for it. It then creates a fresh
 * ConfiguratorCore and hands it to the popup manager, configurator and catalog child view models.
 * Reset disposes those children and the core and clears the device. For the panel control module
 * the class also registers with change tracking, and rebuilds itself with Reset followed by
 * Refresh when an Mlfb change flips whether control elements are configurable.
 */
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex;
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Text;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Plugin;
using Cyravex.Business.SelectionTool.Specific.IPC;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Windows.Clipboard;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Talnedor.Product.ModularDeviceConfigurator2.Views.Popups;
using Cyravex.Talnedor.Product.ModularDeviceConfigurator2.ViewModels.Catalog;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Configurator;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups;
using Cyravex.Talnedor.Product.ModularDeviceConfigurator2.ViewModels.Popups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.State;
using Cyravex.Text;
using Cyravex.Transaction;
using Cyravex.Windows.Prism;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;


namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels
{
	/// <summary>
	/// Implements IObserver so the change tracking manager can call ObserverSubjectUpdated after
	/// Refresh attaches this instance.
	/// </summary>
	public class MasterViewModel : ModuleViewModelBase, IObserver
	{
		#region Fields

		private readonly IDialogService _dialogService;
		private readonly IPopupService _popupService;

		private readonly ITextAppComponent _textAppComponent;
		private readonly ILocaleAppComponent _localeAppComponent;
		private readonly IAppSettings _appSettings;

		private IProductService _productService;
		private readonly IDeviceFactoryService _deviceFactoryService;
		private readonly IRuleEngineService _ruleEngineService;
		private readonly Cyravex.Text.ITextProvider<string> _textProvider;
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
		private readonly ISessionDeprecatedDeviceTypeVisualizationService _deprecatedDeviceTypeVisualizationService;
		private readonly IPluginModuleIconProvider _iconProvider;
		private readonly IPluginGraphAccessorFactory _accessorFactory;

		private MasterCatalogViewModel _catalogArea;
		private MasterConfiguratorViewModel _configuratorArea;
		private Device _currentDevice;
		private PopupManagerViewModel _popupManagerArea;
		private bool _controlElementsEnabled;
		/// <summary>
		/// Created anew on every successful Refresh and shared by all three child areas; Reset
		/// disposes it.
		/// </summary>
		private ConfiguratorCore _core;
		private IClipboard _clipboard;

		#endregion Fields


		#region ctors

		public MasterViewModel(
			string applicationName,
			IDialogService dialogService,
			IPopupService popupService,
			IClipboard clipboard,
			ITextAppComponent textAppComponent,
			ILocaleAppComponent localeAppComponent,
			IAppSettings appSettings,
			IProductService productService,
			IDeviceFactoryService deviceFactoryService,
			IRuleEngineService ruleEngineService,
			Cyravex.Text.ITextProvider<string> textProvider,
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
			ISessionDeprecatedDeviceTypeVisualizationService deprecatedDeviceTypeVisualizationService,
			IPluginModuleIconProvider iconProvider,
			IPluginGraphAccessorFactory accessorFactory)
			: base(applicationName, null, null)
		{
			_dialogService = dialogService;
			_popupService = popupService;
			_clipboard = clipboard;

			_textAppComponent = textAppComponent;
			_localeAppComponent = localeAppComponent;
			_appSettings = appSettings;
			_productService = productService;
			_deviceFactoryService = deviceFactoryService;
			_ruleEngineService = ruleEngineService;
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
			_deprecatedDeviceTypeVisualizationService = deprecatedDeviceTypeVisualizationService;
			_iconProvider = iconProvider;
			_accessorFactory = accessorFactory;
		}

		#endregion ctors


		#region Properties

		public MasterCatalogViewModel CatalogArea
		{
			get => _catalogArea;
			set
			{
				_catalogArea = value;
				RaisePropertyChanged(nameof(CatalogArea));
			}
		}

		public MasterConfiguratorViewModel ConfiguratorArea
		{
			get => _configuratorArea;
			set
			{
				// The previous configurator area is disposed when replaced, which CatalogArea and
				// PopupManagerArea do not do in their setters.
				_configuratorArea?.Dispose();
				_configuratorArea = value;
				RaisePropertyChanged(nameof(ConfiguratorArea));
			}
		}

		/// <summary>
		/// CurrentDeviceName and CurrentDeviceTypeId are read from this device, so their change
		/// notifications are raised here too.
		/// </summary>
		private Device CurrentDevice
		{
			get => _currentDevice;
			set
			{
				_currentDevice = value;

				RaisePropertyChanged(nameof(CurrentDevice));
				RaisePropertyChanged(nameof(CurrentDeviceName));
				RaisePropertyChanged(nameof(CurrentDeviceTypeId));
			}
		}

		public bool ControlElementsEnabled
		{
			get => _controlElementsEnabled;
			private set
			{
				// Skips the notification when the value is unchanged, so ObserverSubjectUpdated
				// can recompute the flag without extra UI updates.
				if(value == _controlElementsEnabled)
				{
					return;
				}

				_controlElementsEnabled = value;
				RaisePropertyChanged(nameof(ControlElementsEnabled));
			}
		}

		public string CurrentDeviceName
		{
			get
			{
				return CurrentDevice != null ? CurrentDevice.Name : null;
			}
		}

		public string CurrentDeviceTypeId
		{
			get
			{
				return CurrentDevice != null ? CurrentDevice.DeviceTypeId : null;
			}
		}
		public PopupManagerViewModel PopupManagerArea
		{
			get => _popupManagerArea;
			set
			{
				_popupManagerArea = value;
				RaisePropertyChanged(nameof(PopupManagerArea));
			}
		}

		#endregion Properties


		#region Helper

		/// <summary>
		/// Returns true only when at least one module id of the device is one of the two
		/// configurator modules; for example modules {"X", "PanelControlConfigurator"} give true,
		/// and a null device gives false.
		/// </summary>
		private static bool AllowDeviceAppModule(Device device)
		{
			if(device == null)
			{
				return false;
			}

			var deviceModuleIds = ServiceHelper.ProductApplicationService
												.GetModules(device, ServiceHelper.SolutionGraph)
												.Select(m => m.ModuleId);

			var validModules = new List<string> {
												 "ModularDeviceConfigurator",
												 "PanelControlConfigurator"
											 };

			return deviceModuleIds.Intersect(validModules).Any();
		}

		private void DisposeAreas()
		{
			PopupManagerArea?.Dispose();
			PopupManagerArea = null;
			ConfiguratorArea?.Dispose();
			ConfiguratorArea = null;
			CatalogArea?.Dispose();
			CatalogArea = null;
		}

		/// <summary>
		/// Tries three sources in order: a Device among the selected objects, the parent Device of
		/// the first selected object, then the device held by DevicesSelectedState; returns null
		/// when the current state is not a SelectionState.
		/// </summary>
		private Device GetSelectedDevice()
		{
			var state = ServiceHelper.BusinessStateMachine.GetCurrentState();
			var selectionState = state as SelectionState;

			if(selectionState == null)
			{
				return null;
			}

			var device = selectionState.SelectedObjects.OfType<Device>().FirstOrDefault();

			if(device == null)
			{
				// With no selected objects there is no parent, so the devices-selected state
				// is used below.
				device = ServiceHelper.SolutionGraph.GetParent<Device>(selectionState.SelectedObjects.FirstOrDefault());
			}

			if(device == null)
			{
				var devicesSelectedState = ServiceHelper.BusinessStateMachine.GetState<DevicesSelectedState>();

				if(devicesSelectedState != null)
				{
					device = devicesSelectedState.Device;
				}
			}

			return device;
		}

		/// <summary>
		/// Returns early without building any areas when no device is selected or the device has
		/// neither configurator module.
		/// </summary>
		public override void Refresh()
		{
			base.Refresh();

			var selectedDevice = GetSelectedDevice();
			if(selectedDevice == null)
			{
				return;
			}

			if(!AllowDeviceAppModule(selectedDevice))
			{
				return;
			}

			// Only the panel control module observes change tracking, and Reset detaches under the
			// same condition.
			if(ModuleNameId == "PanelControlConfigurator")
			{
				ServiceHelper.ChangeTracking.Manager.Attach(this, ChangeTrackingFilter);
			}

			// create core and subviewmodels
			_core = new ConfiguratorCore(_textAppComponent, _productService);
			CurrentDevice = selectedDevice;
			_core.CurrentDevice = CurrentDevice;

			_core.ModuleNameId = ModuleNameId;

			PopupManagerArea = new PopupManagerViewModel(
				_core,
				_dialogService,
				_popupService,
				_clipboard,
				_textAppComponent,
				_localeAppComponent,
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
				_deviceFactoryService);

			// For modules other than PanelControlConfigurator each check returns true, so this is
			// always true there; for panel control it is true when the IPC supports control
			// elements, when any article belongs to a configurable device type, or when the device
			// type is "ExtensionUnit".
			ControlElementsEnabled = CheckControlElementsConfigurability() || CheckConfigurableDeviceType() || IsExtensionUnit();
			if(!ControlElementsEnabled)
			{
				ConfiguratorLayoutHelper.RaiseOpenInfoPopup(PopupTypes.PanelControlConfigurator, PopupAreas.Center, null);
			}

			ConfiguratorArea = new MasterConfiguratorViewModel(_core, _dialogService, _popupService, _iconProvider, _accessorFactory);
			CatalogArea = new MasterCatalogViewModel(
				_core,
				_dialogService,
				_popupService,
				_deviceFactoryService,
				_ruleEngineService,
				_textProvider,
				_commercialService,
				_technicalCompareService);


			// Warns about a deprecated device type unless that type is listed in the visualization
			// service's HiddenDeviceTypes.
			if(IsNoOrderableDeviceType() && !_deprecatedDeviceTypeVisualizationService.HiddenDeviceTypes.Contains(CurrentDevice.DeviceTypeId))
			{
				OpenWarningPopUp(CurrentDevice.DeviceTypeId, _textProvider);
			}
			// The statistics call is not awaited, so Refresh returns without waiting for it.
			ServiceHelper.StatisticsService.RecordAsync(StatisticsEventIds.OpenConfigurator);
		}
		
		private bool IsNoOrderableDeviceType()
		{
			return _productService.IsDeviceTypeDeprecated(_currentDevice.DeviceTypeId);
		}

		/// <summary>
		/// Task.Run puts the modal ShowModal call on the thread pool, and the task is not awaited,
		/// so Refresh does not wait for the popup to close.
		/// </summary>
		private void OpenWarningPopUp(string deviceTypeId, ITextProvider<string> textProvider)
		{
			Task.Run(() => _popupService.ShowModal<WarningView>(new WarningViewModel(deviceTypeId,
				textProvider, _deprecatedDeviceTypeVisualizationService, _productService, _localeAppComponent)));
		}

		/// <summary>
		/// Returns true for other modules so the combined check in Refresh is satisfied outside
		/// panel control.
		/// </summary>
		private bool IsExtensionUnit()
		{
			if(ModuleNameId != "PanelControlConfigurator")
			{
				return true;
			}

			return CurrentDevice?.DeviceTypeId == "ExtensionUnit";
		}

		private bool CheckConfigurableDeviceType()
		{
			if(ModuleNameId != "PanelControlConfigurator")
			{
				return true;
			}

			// True when any article of the current device is a member of one of the three device
			// types checked below.
			return ServiceHelper.SolutionGraph.GetArticles(CurrentDevice).Any(IsMemberOfConfigurableDeviceType);
		}

		private bool IsMemberOfConfigurableDeviceType(Article article)
		{
			return _productService.IsMemberOfDeviceType(article.Mlfb, "ComfortPanelPro")
					|| _productService.IsMemberOfDeviceType(article.Mlfb, "UnifiedComfortPanelPro")
					|| _productService.IsMemberOfDeviceType(article.Mlfb, "IndustrialThinClients");
		}

		private bool CheckControlElementsConfigurability()
		{
			if(ModuleNameId != "PanelControlConfigurator")
			{
				return true;
			}

			// Picks the first article that the product service reports as an IPC, or whose device
			// has type id "IndustrialThinClients"; with no such article the result is false.
			var ipcArticle = _solutionGraph.GetArticles(CurrentDevice).FirstOrDefault(article => _productService.IsIpc(article.Mlfb) || (_solutionGraph.GetDevice(article).DeviceTypeId == "IndustrialThinClients"));
			return ipcArticle != null && IpcMlfbsForControlElementsHelper.DoesIpcSupportControlElements(ipcArticle.Mlfb, CurrentDevice);
		}

		/// <summary>
		/// Keeps only change entries with more than two items whose first item is a Module with a
		/// non-empty "MlfbChanged" value; e.g. [module with "A", x, y] is kept while [module, x] is
		/// dropped for having only two items. Returns null when the input is not a sequence of
		/// sequences or nothing matches.
		/// </summary>
		private IEnumerable<IEnumerable<object>> ChangeTrackingFilter(object changedObjects, object args)
		{
			var asEnumerable = changedObjects as IEnumerable<IEnumerable<object>>;
			if(asEnumerable == null)
			{
				return null;
			}

			var interestingEvents = new List<IEnumerable<object>>();

			foreach(var changedObject in asEnumerable)
			{
				var list = changedObject.ToList();

				if(list.Count > 2 && list[0] is Module module && !string.IsNullOrEmpty(module["MlfbChanged"] as string))
				{
					interestingEvents.Add(list);
				}
			}

			if(0 >= interestingEvents.Count)
			{
				return null;
			}

			return new List<IEnumerable<object>>(interestingEvents);
		}

		#endregion Helper

		#region ModularDeviceConfigurator2.IModuleViewModel Members

		/// <summary>
		/// Releases the child areas and the core, clears the device and detaches from change
		/// tracking, leaving the view model ready for another Refresh.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			DisposeAreas();
			_core?.Dispose();
			ContextMenuHelper.Reset();

			CurrentDevice = null;
			if(ModuleNameId == "PanelControlConfigurator")
			{
				ServiceHelper.ChangeTracking.Manager.Detach(this);
			}
		}

		#endregion

		#region IObserver Members

		public void ObserverSubjectUpdated(object sender, object arg)
		{
			// Reacts only to the list type that ChangeTrackingFilter returns.
			if(!(sender is List<IEnumerable<object>>))
			{
				return;
			}

			// Recomputes the same expression Refresh uses and rebuilds only when it differs; e.g.
			// if the flag was false and an Mlfb change now gives an IPC that supports control
			// elements, true differs from false and the screen is rebuilt.
			if(ControlElementsEnabled != (CheckControlElementsConfigurability() || CheckConfigurableDeviceType() || IsExtensionUnit()))
			{
				Reset();
				Refresh();
			}
		}
		#endregion IObserver Members
	}
}
