/*
 * Runs a module that opens a configurator popup for the selected device and shows the resulting
 * configuration items in a ResultAreaViewModel. Refresh picks the device, reloads items and plugin
 * extension commands, and auto-opens the popup once per device when its configuration is empty.
 * Closing the popup records the device id, reloads the items and raises ConfigurationUpdated. The
 * view model also registers with the change tracking manager and refreshes when recorded changes
 * touch only its current device; Reset detaches it again.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Windows.Prism;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Collections.Generic;
using Cyravex.DesignPatterns;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Text;
using Cyravex.Transaction;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Cyravex.Collections;
using System.Collections.ObjectModel;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.ViewModels
{
	public class PopupConfiguratorViewModel : ModuleViewModelBase, IObserver
	{
		/// <summary>
		/// Reads command and text from a plugin placement once, at construction.
		/// </summary>
		public class ExtensionCommandViewModel
		{
			public ICommand? Command { get; }
			public string Text { get; }

			public ExtensionCommandViewModel(PluginCommandPlacement command)
			{
				Command = command.Command;
				Text = command.Text;
			}
		}

		private readonly IConfiguratorPopupPresenter _presenter;
		/// <summary>
		/// Blocks a second popup while one is open; set before Open, cleared on close or when Open
		/// throws.
		/// </summary>
		private bool _isConfiguratorOpen;
		private Device? _device;
		private readonly IEnumerable<string?> _deviceTypes;
		private readonly Guid? _commandsExtensionPoint;
		private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
		private readonly IChangeTrackingService _changeTrackingService;
		private readonly IPluginRepository _pluginRepository;
		private readonly IConfigurationItemsProvider _itemsProvider;
		private IEnumerable<IConfigurationItem>? _configuration;
		/// <summary>
		/// Raised after each Refresh and each popup close, once the configuration has been
		/// reloaded.
		/// </summary>
		public EventHandler? ConfigurationUpdated;
		/// <summary>
		/// Ids of devices whose popup has closed at least once, used so the auto-open happens only
		/// the first time per device.
		/// </summary>
		private readonly List<string?> _lastDeviceIds = new();

		/// <inheritdoc />
		public PopupConfiguratorViewModel(string moduleName, PopupConfiguratorTextIds textIds, IConfiguratorPopupPresenter presenter, IEnumerable<string?> forDeviceTypes, Guid? commandsExtensionPoint, IConfigurationItemsProvider itemsProvider, ResultAreaViewModel resultArea, IStateMachineClientBusiness stateMachineClientBusiness, IChangeTrackingService changeTrackingService, IPluginRepository pluginRepository)
			: base(moduleName)
		{
			_presenter = presenter;
			EditConfigurationCommand = new DelegateCommand(OnEditConfigurationCommandExecute, OnEditConfigurationCommandCanExecute);
			_deviceTypes = forDeviceTypes;
			_commandsExtensionPoint = commandsExtensionPoint;
			_stateMachineClientBusiness = stateMachineClientBusiness;
			_changeTrackingService = changeTrackingService;
			_pluginRepository = pluginRepository;
			_itemsProvider = itemsProvider;

			ResultArea = resultArea;

			HeaderTextId = textIds.Header;
			DescriptionTextId = textIds.Description;
			ButtonTextId = textIds.Button;
		}

		public string HeaderTextId { get; }
		public string DescriptionTextId { get; }
		public string ButtonTextId { get; }

		public DelegateCommand EditConfigurationCommand { get; }

		/// <summary>
		/// True both before the first load (null) and for an empty sequence.
		/// </summary>
		public bool IsConfigurationEmpty => _configuration is null || !_configuration.Any();

		public ResultAreaViewModel ResultArea { get; }

		public ObservableCollection<ExtensionCommandViewModel> ExtensionCommands { get; } = new();

		private bool OnEditConfigurationCommandCanExecute()
		{
			return !(_device is null);
		}

		private void OnEditConfigurationCommandExecute()
		{
			if (_isConfiguratorOpen || _device is null)
			{
				return;
			}

			try
			{
				_isConfiguratorOpen = true;
				// OnPopupClose is the callback that clears the open flag and reloads the
				// configuration.
				_presenter.Open(_device, AssistantMode.Default, OnPopupClose);
			}
			catch (Exception e)
			{
				// Clears the flag so the command can be tried again; the failure goes to
				// this.Error instead of being rethrown.
				_isConfiguratorOpen = false;
				this.Error(new PopupConfiguratorException("showing configurator popup failed. Look at inner exception", e));
			}
		}

		private void OnPopupClose()
		{
			if (!DevicePopupOpenedBefore())
			{
				// DevicePopupOpenedBefore treats a null device as already opened, so this line is
				// reached only with a device.
				_lastDeviceIds.Add(_device!.Id);
			}

			_isConfiguratorOpen = false;

			UpdateConfiguration();
			ResultArea?.Refresh();
			OnPropertyChanged(nameof(IsConfigurationEmpty));
			ConfigurationUpdated?.Invoke(this, EventArgs.Empty);
		}

		public override void Refresh()
		{
			base.Refresh();

			// Keeps the previous device when the current selection's product type is not one this
			// module handles.
			_device = DetermineDevice();
			EditConfigurationCommand?.RaiseCanExecuteChanged();
			UpdateConfiguration();
			UpdateExtensionCommands();
			ResultArea?.Refresh();
			OnPropertyChanged(nameof(IsConfigurationEmpty));
			// Must follow UpdateConfiguration, because it checks IsConfigurationEmpty on the
			// freshly loaded items.
			TryAutoOpenConfiguratorPopup();

			// Detaching first leaves one fresh registration after each Refresh instead of adding
			// another.
			_changeTrackingService.Manager.Detach(this);
			_changeTrackingService.Manager.Attach(this);
			ConfigurationUpdated?.Invoke(this, EventArgs.Empty);
		}

		private void UpdateExtensionCommands()
		{
			ExtensionCommands.Clear();

			if (!_commandsExtensionPoint.HasValue)
			{
				return;
			}

			var commandPlacements = _pluginRepository.GetCommandsFor(_commandsExtensionPoint.Value);
			// Only placements with IsVisible set are shown; the list is rebuilt from scratch each
			// time.
			ExtensionCommands.AddRange(commandPlacements.Where(c => c.IsVisible).Select(c => new ExtensionCommandViewModel(c)));
		}

		private void UpdateConfiguration()
		{
			// A null _device is passed to the provider as is.
			_configuration = _itemsProvider.GetConfigurationItems(_device);
			ResultArea?.UpdateContent(_configuration);
		}

		/// <inheritdoc />
		public override void Reset()
		{
			base.Reset();

			_changeTrackingService.Manager.Detach(this);
			ResultArea?.Reset();
		}

		private void TryAutoOpenConfiguratorPopup()
		{
			// Opens only for an empty configuration of a device not yet recorded, e.g. first
			// selection of device A with no items opens it, and after closing, A's id is recorded
			// so later refreshes skip it.
			if (!IsConfigurationEmpty || DevicePopupOpenedBefore())
			{
				return;
			}

			OnEditConfigurationCommandExecute();
		}

		public Device? DetermineDevice()
		{
			var selectedDevice = GetSelectedDevice();

			// GetSelectedDevice never returns null, so with no selection a blank Device is tested
			// here.
			if (!_deviceTypes.Contains(selectedDevice.ProductType))
			{
				return _device;
			}

			return selectedDevice;
		}

		private Device GetSelectedDevice()
		{
			return _stateMachineClientBusiness.GetSelectedDevice() ?? new Device();
		}

		private bool DevicePopupOpenedBefore()
		{
			return _device is null || _lastDeviceIds.Contains(_device.Id);
		}

		public void ObserverSubjectUpdated(object sender, object? arg)
		{
			// The sender is read as a change recording: a list of entries, each a sequence whose
			// first element is the changed object and, in two-element entries, whose last element
			// names a collection change action; any other sender is ignored.
			var changes = sender as List<IEnumerable<object>>;

			if (changes is null)
			{
				return;
			}

			var changedDevices = GetChangedDevices(changes);

			// Refreshes only if every changed, not-removed device equals the current one by !=;
			// any other device aborts. With no such devices at all, Any is false and Refresh still
			// runs.
			if (changedDevices.Any(d => d != _device))
			{
				return;
			}

			Refresh();
		}

		private static IEnumerable<Device> GetChangedDevices(IEnumerable<IEnumerable<object>> recording)
		{
			// Groups entries by device and keeps devices that are non-null and have no Remove
			// action in any of their entries.
			return GetChangedDevicesTuple(recording)
				.GroupBy(t => t.Device)
				.Where(IsNotRemoved)
				.Select(g => g.Key);
		}

		private static bool IsNotRemoved(IGrouping<Device?, (Device? Device, NotifyCollectionChangedAction? Action)> g)
		{
			return g.Key is not null && g.All(t => t.Action != NotifyCollectionChangedAction.Remove);
		}

		private static Device? Device(object obj)
		{
			return obj as Device;
		}

		private static NotifyCollectionChangedAction? Action(List<object> recList)
		{
			// Only two-element entries carry an action; all others yield null, which IsNotRemoved
			// treats as not a removal.
			if (recList.Count != 2)
			{
				return null;
			}

			// Parses the last element's text as an action name, e.g. "Remove" gives
			// NotifyCollectionChangedAction.Remove; text that does not parse gives null.
			return Enum.TryParse(recList.LastOrDefault()?.ToString(), out NotifyCollectionChangedAction action)
				? action
				: null;
		}

		private static IEnumerable<(Device? Device, NotifyCollectionChangedAction? Action)> GetChangedDevicesTuple(IEnumerable<IEnumerable<object>> recording)
		{
			return recording
				.Select(x =>
				{
					// Materialized so Device and Action can both read the entry without
					// enumerating it twice.
					var recList = x.ToList();
					var device = Device(recList.FirstOrDefault());
					var action = Action(recList);

					return (device, action);
				});
		}
	}
}
