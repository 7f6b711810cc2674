/*
 * Builds and keeps up to date a list of limit item view models for the currently selected device,
 * each holding a summary table and a merged details table from a device-type-specific calculation
 * details service. Refresh finds the device from the state machine and registers with the change
 * tracking manager, whose updates call Refresh again. It then filters the product's limit settings
 * by device properties, drops items no longer listed, and updates matching items in place or adds
 * new ones. Reset saves each item's expanded state by name, so items created later can reopen the
 * same way, and detaches from change tracking.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Collections;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.PropertyGrid;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism.Popup;
using static Cyravex.Business.GlobalConstants;
using StatisticsEventIds = Cyravex.Business.GlobalConstants.StatisticsEventIds;
using DeviceType = Cyravex.Business.SelectionTool.Model.DeviceType;

namespace Cyravex.SelectionTool.Product.Limits.ViewModel;

public class LimitsViewModel : ModuleViewModelBase, IObserver
{
	public const string ApplikationModuleName = "Limits";

	private readonly ICalculationServiceLocator _calculationServiceLocator;

	private readonly IChangeTrackingService _changeTrackingService;

	private readonly IProductService _productService;

	private readonly ISolutionGraph _solutionGraph;

	private readonly IStateMachineClientBusiness _stateMachineClientBusiness;

	private readonly IStatisticsService _statisticsService;

	private readonly IPopupService _popupService;

	private Device _device;

	private Device _lastDevice;

	private readonly IDictionary<string, bool> _lastLimitStatus = new Dictionary<string, bool>();

	private ObservableCollection<LimitItemViewModel> _limitItems = new ObservableCollection<LimitItemViewModel>();

	private ILocaleAppComponent _localeAppComponent;

	/// <summary>
	/// Always starts with the warning text. When at least one configuration option in the graph is
	/// selected, the "selected" label and the comma-joined names follow, e.g. options A and B give
	/// "warning label A, B". Trim removes the trailing spaces left when both parts are empty.
	/// </summary>
	public string ConfigOptionText
	{
		get
		{
			string warningText = base.TextProvider.GetText("Limits.ConfigurationOptions.Warning");
			string selectedLabel = string.Empty;
			string selectedNames = string.Empty;
			List<ConfigurationOption> selectedOptions = (from opt in ConfigurationOptionHelper.GetConfigurationOptions(_solutionGraph)
				where opt.Selected
				select opt).ToList();
			if (!selectedOptions.Any())
			{
				return $"{warningText} {selectedLabel} {selectedNames}".Trim();
			}
			selectedLabel = base.TextProvider.GetText("Limits.ConfigurationOptionsSelected");
			selectedNames = string.Join(", ", selectedOptions.Select((ConfigurationOption opt) => opt.Name));
			return $"{warningText} {selectedLabel} {selectedNames}".Trim();
		}
	}

	public bool HasConfigurationControl
	{
		get
		{
			// If the current state is not a SelectionState, the cast gives null and
			// GetCurrentDevice falls back to the device of the DevicesSelectedState.
			Device currentDevice = GetCurrentDevice(_stateMachineClientBusiness.GetCurrentState() as SelectionState);
			return GraphPropertiesHelper.GetBooleanProperty(currentDevice, "ConfigurationControl");
		}
	}

	public ObservableCollection<LimitItemViewModel> LimitItems
	{
		get
		{
			return _limitItems;
		}
		set
		{
			// ObservableCollection does not override Equals, so this compares references and
			// raises the change only for a new instance.
			if (!object.Equals(value, _limitItems))
			{
				_limitItems = value;
				RaisePropertyChanged("LimitItems");
			}
		}
	}

	public ILocaleAppComponent LocaleAppComponent
	{
		get
		{
			// Resolved from the service locator on first access and cached afterwards.
			if (_localeAppComponent == null)
			{
				_localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
			}
			return _localeAppComponent;
		}
	}

	public LimitsViewModel(IProductService productService, IStateMachineClientBusiness stateMachineClientBusiness, ICalculationServiceLocator calculationServiceLocator, ISolutionGraph solutionGraph, IChangeTrackingService changeTrackingService, IStatisticsService statisticsService, IPopupService popupService)
		: base("Limits", null, null)
	{
		_productService = productService;
		_stateMachineClientBusiness = stateMachineClientBusiness;
		_calculationServiceLocator = calculationServiceLocator;
		_changeTrackingService = changeTrackingService;
		_statisticsService = statisticsService;
		_popupService = popupService;
		_solutionGraph = solutionGraph;
	}

	/// <summary>
	/// A setting whose summary table is null is skipped, so no item is created or updated for it.
	/// Items are matched to settings by LimitName equal to SettingName.
	/// </summary>
	private void AddOrUpdateLimitItems(Device device, DeviceType deviceType, IEnumerable<LimitItemData> deviceSettings)
	{
		ICalculationDetailsService calculationDetailsService = _calculationServiceLocator.GetCalculationDetailsService(deviceType, _productService);
		foreach (LimitItemData item in deviceSettings)
		{
			DataTable dataTable = calculationDetailsService.CreateSummaryTable(base.TextProvider, _solutionGraph, device, item);
			if (dataTable == null)
			{
				continue;
			}
			DataTable detailsTable = calculationDetailsService.CreateDetailsTable(base.TextProvider, _solutionGraph, device, item, LocaleAppComponent.CurrentCulture);
			DataTable dataTable2 = calculationDetailsService.MergeTables(base.TextProvider, dataTable, detailsTable, item);
			// On devices with ConfigurationControl, only the device dimension limit gets the
			// configuration option flag and the extra config option rows merged into its details.
			if (GraphPropertiesHelper.GetBooleanProperty(device, "ConfigurationControl") && item.SettingName == "Limits.DeviceDimension")
			{
				calculationDetailsService.AddConfigurationOptionsFlag(base.TextProvider, dataTable2, device, _solutionGraph);
				DataTable dataTable3 = calculationDetailsService.CreateDetailsTableForConfigOptions(base.TextProvider, _solutionGraph, device);
				dataTable2.Merge(dataTable3);
			}
			LimitItemViewModel limitItemViewModel = LimitItems?.FirstOrDefault((LimitItemViewModel limitItem) => limitItem.LimitName == item.SettingName);
			if (limitItemViewModel != null)
			{
				limitItemViewModel.LimitProperties = dataTable;
				limitItemViewModel.DetailsLimitsProperties = dataTable2;
				limitItemViewModel.Description = calculationDetailsService.GetDescription(item, device);
				continue;
			}
			LimitItemViewModel limitItemViewModel2 = new LimitItemViewModel(item.SettingName, dataTable, item.Topic, _popupService)
			{
				DetailsLimitsProperties = dataTable2,
				Description = calculationDetailsService.GetDescription(item, device),
				ShowDetailedLimits = item.Expand
			};
			// A state saved by Reset overrides the setting's Expand default only when the new item
			// has detail properties.
			if (_lastLimitStatus.ContainsKey(limitItemViewModel2.LimitName) && limitItemViewModel2.HasDetailsProperties)
			{
				limitItemViewModel2.ShowDetailedLimits = _lastLimitStatus[limitItemViewModel2.LimitName];
			}
			LimitItems?.Add(limitItemViewModel2);
		}
		// Runs after all items exist, so the failsafe extended runtime item can be found and
		// renamed.
		SetFailsafeTexts(device, deviceType);
	}

	private void SetFailsafeTexts(Device device, DeviceType deviceType)
	{
		// Only S7_1500, ET200_PRO and ET200_SP devices without motion enabled get the renamed
		// failsafe item and its description key.
		if (!IsCpuAssistantDevice(deviceType) || new MotionControlDeviceAnalyzer().IsMotionEnabled(device))
		{
			return;
		}
		LimitItemViewModel limitItemViewModel = LimitItems.FirstOrDefault((LimitItemViewModel item) => item.LimitName == "Limits.FailsafeExtendedRuntime");
		if (limitItemViewModel != null)
		{
			limitItemViewModel.LimitName = "Limits.FailsafeExtendedRuntimeMotionDisabled";
			limitItemViewModel.Description = "Limits.FailsafeExtendedRuntimeMotionDisabled.Description";
		}
	}

	private static bool IsCpuAssistantDevice(DeviceType deviceType)
	{
		if (!(deviceType.Name == "S7_1500") && !(deviceType.Name == "ET200_PRO"))
		{
			return deviceType.Name == "ET200_SP";
		}
		return true;
	}

	/// <summary>
	/// Returns false when no IProductApplicationService is registered or when the modules offered
	/// for this device lack the id "Limits".
	/// </summary>
	private bool CanUseLimitsAppModule(Device device)
	{
		IProductApplicationService instance = ServiceLocator.Current.GetInstance<IProductApplicationService>();
		if (instance == null)
		{
			return false;
		}
		return instance.GetModules(device, _solutionGraph).Select((ProgramModule m) => m.ModuleId).Contains(ApplikationModuleName);
	}

	/// <summary>
	/// Unlike Reset, this neither saves the expanded states nor detaches from change tracking.
	/// </summary>
	public override void Dispose()
	{
		if (LimitItems.Any())
		{
			LimitItems.ForEach(delegate(LimitItemViewModel limitItem)
			{
				limitItem.Reset();
			});
		}
		LimitItems = new ObservableCollection<LimitItemViewModel>();
		base.Dispose();
	}

	/// <summary>
	/// Looks for a device in this order: a selected Device, then the parent Device of the first
	/// selected object, then the device of the DevicesSelectedState. The result can still be null.
	/// </summary>
	private Device GetCurrentDevice(SelectionState currentState)
	{
		Device device = currentState?.SelectedObjects.OfType<Device>().FirstOrDefault();
		if (device == null)
		{
			device = _solutionGraph.GetParent<Device>(currentState?.SelectedObjects.FirstOrDefault());
		}
		if (device != null)
		{
			return device;
		}
		DevicesSelectedState state = _stateMachineClientBusiness.GetState<DevicesSelectedState>();
		if (state != null)
		{
			device = state.Device;
		}
		return device;
	}

	public IEnumerable<IEnumerable<object>> NotificationFilter(object? subject, object? args)
	{
		// A subject that is not a sequence of sequences yields an empty result.
		if (!(subject is IEnumerable<IEnumerable<object>> result))
		{
			return Enumerable.Empty<IEnumerable<object>>();
		}
		return result;
	}

	public void ObserverSubjectUpdated(object? sender, object? arg)
	{
		Refresh();
	}

	public override void Refresh()
	{
		SelectionState selectionState = _stateMachineClientBusiness.GetCurrentState() as SelectionState;
		// Attaching happens before the state check, so the view model is registered even when it
		// then logs an error and returns.
		_changeTrackingService.Manager.Attach(this, NotificationFilter);
		if (selectionState == null)
		{
			GLog.Error(this, new Exception("Limits: CurrentState is not a SelectionState"));
			return;
		}
		_device = GetCurrentDevice(selectionState);
		Refresh(_device);
	}

	public void Refresh(Device? device, bool setStatistics = true)
	{
		// For a null device, or one without the Limits module, the current items are left
		// unchanged.
		if (device == null || !CanUseLimitsAppModule(device))
		{
			return;
		}
		// An empty collection is swapped for a new instance, which raises the LimitItems change.
		if (!LimitItems.Any())
		{
			LimitItems = new ObservableCollection<LimitItemViewModel>();
		}
		// A device change is detected by reference. All items are reset and cleared, so the new
		// device's items are built fresh and take their expanded state from _lastLimitStatus or
		// the setting's default.
		if (_lastDevice != device)
		{
			_lastDevice = device;
			LimitItems.ForEach(delegate(LimitItemViewModel limitItem)
			{
				limitItem.Reset();
			});
			LimitItems.Clear();
		}
		DeviceFamily deviceFamily = _productService.GetDeviceFamily(device.DeviceTypeId);
		DeviceType deviceType = new DeviceType(device.DeviceTypeId, deviceFamily);
		List<LimitItemData> deviceSettings = GetDeviceSettings(device, deviceFamily, deviceType);
		// Stale items are removed before the add or update step, so only names in the current
		// settings remain.
		RemoveLimitItems(deviceSettings);
		AddOrUpdateLimitItems(device, deviceType, deviceSettings);
		if (setStatistics)
		{
			// The call is not awaited. The UI language's two-letter code is sent with the
			// statistics event.
			_statisticsService.RecordAsync(StatisticsEventIds.CheckLimits, null, LocaleAppComponent.CurrentCulture.TwoLetterISOLanguageName);
		}
	}

	private List<LimitItemData> GetDeviceSettings(Device device, DeviceFamily deviceFamily, DeviceType deviceType)
	{
		string[] cpuDevices = new string[3] { "S7_1500", "ET200_SP", "ET200_PRO" };
		List<LimitItemData> list = _productService.GetLimits(deviceFamily, deviceType).Select((PropertyGridItem p) => new LimitItemData(p)).ToList();
		// Sizer-created CPU devices only lose the Motion topic items and skip the three filters
		// below.
		if (device.GetProperty("CreatedBySizer") != null && cpuDevices.Contains(device.DeviceTypeId))
		{
			List<LimitItemData> collection = list.Where((LimitItemData item) => item.Topic == "Motion").ToList();
			return list.Except(collection).ToList();
		}
		list = RemoveSafetyReaction(list, device).ToList();
		list = RemoveMotionControl(list, device);
		list = RemoveUtilization(list, device);
		return list;
	}

	/// <summary>
	/// Utilization items are dropped only when Failsafe is truthy and MotionEnabled is not. For
	/// example, Failsafe true with MotionEnabled false removes them, while MotionEnabled true keeps
	/// them.
	/// </summary>
	private List<LimitItemData> RemoveUtilization(IEnumerable<LimitItemData> deviceSettings, Device device)
	{
		List<LimitItemData> list = deviceSettings.ToList();
		bool motionEnabled = ObjectExtension.IsTruthy(GraphPropertiesHelper.GetStringProperty(device, "MotionEnabled"));
		bool notFailsafe = !ObjectExtension.IsTruthy(device.GetProperty("Failsafe"));
		if (motionEnabled || notFailsafe)
		{
			return list;
		}
		return list.Where((LimitItemData item) => item.Topic != "Limits.CpuLoad.Utilization").ToList();
	}

	/// <summary>
	/// With motion enabled and relative synchronization, only the MotionExtendedResources setting
	/// is dropped. With motion enabled and any other synchronization, the list is unchanged.
	/// Without motion, all motion control topic items are dropped.
	/// </summary>
	private List<LimitItemData> RemoveMotionControl(IEnumerable<LimitItemData> deviceSettings, IBusinessObject device)
	{
		List<LimitItemData> list = deviceSettings.ToList();
		string motionEnabledText = GraphPropertiesHelper.GetStringProperty(device, "MotionEnabled");
		string synchronization = GraphPropertiesHelper.GetStringProperty(device, "SynchronizationFunctionality");
		if (ObjectExtension.IsTruthy(motionEnabledText))
		{
			if (!(synchronization == "SynchronizationFunctionality.Relative"))
			{
				return list.ToList();
			}
			return list.Where((LimitItemData item) => item.SettingName != "Limits.MotionExtendedResources").ToList();
		}
		return list.Where((LimitItemData item) => item.Topic != "Limits.CpuLoad.MotionControl").ToList();
	}

	private void RemoveLimitItems(IEnumerable<LimitItemData> deviceSettings)
	{
		if (LimitItems.Any())
		{
			// The items to remove are copied with ToList first, so the collection is not changed
			// while it is being enumerated.
			foreach (LimitItemViewModel item in LimitItems.Where((LimitItemViewModel item) => !deviceSettings.Select((LimitItemData setting) => setting.SettingName).Contains(item.LimitName)).ToList())
			{
				LimitItems.Remove(item);
			}
		}
	}

	/// <summary>
	/// Without a Failsafe property, the list is returned unchanged. It is also unchanged when
	/// Failsafe is truthy and the list contains SafetyReactionTime.Max. In every other case, the
	/// failsafe runtime topic items are removed.
	/// </summary>
	private IEnumerable<LimitItemData> RemoveSafetyReaction(IEnumerable<LimitItemData> deviceSettings, Device device)
	{
		List<LimitItemData> list = deviceSettings.ToList();
		object property = device.GetProperty("Failsafe");
		if (property == null)
		{
			return list;
		}
		if (ObjectExtension.IsTruthy(property) && list.Any((LimitItemData item) => item.SettingName == "Limits.SafetyReactionTime.Max"))
		{
			return list;
		}
		return list.Where((LimitItemData item) => item.Topic != "Limits.CpuLoad.FailsafeRuntime").ToList();
	}

	public override void Reset()
	{
		if (LimitItems.Any())
		{
			foreach (LimitItemViewModel limitItem in LimitItems)
			{
				// A later Reset overwrites the stored state for the same name, so only the most
				// recent expanded state is kept.
				_lastLimitStatus[limitItem.LimitName] = limitItem.ShowDetailedLimits;
				limitItem.Reset();
			}
		}
		LimitItems = new ObservableCollection<LimitItemViewModel>();
		_changeTrackingService.Manager.Detach(this);
	}
}
