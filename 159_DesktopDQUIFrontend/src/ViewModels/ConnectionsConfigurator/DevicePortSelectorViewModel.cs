/*
 * Lets the user pick the two devices and ports of a DRIVE-CLiQ connection, one at the module end
 * and one at the motor end, and keeps the two ends consistent with each other. Each end's device
 * list is filtered by the controller using the device chosen at the other end. Each end's port
 * list is rebuilt from the controller's endpoints for that end's device. Every list ends with a
 * "NotSelectedId" placeholder entry. Initialize must run before any selection, command or the
 * Update extension is used, because it creates the lists and the command. Each selection change is
 * reported to the mediator as a port selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.Infrastructure.Globalization;
using Shared.DQ.DomainModel;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Desktop.DQ.UI.Backend.Interfaces;
using Desktop.DQ.UI.Backend.Models;

namespace Desktop.DQ.UI.Frontend.ViewModels.ConnectionsConfigurator
{
	public class DevicePortSelectorViewModel : ConnectionConfiguratorViewModelBase, IViewModel
	{
		private readonly DriveCliqConnection _connection;
		private readonly IDevicePortSelectorController _controller;
		private readonly ISizerGlobalization _globalization;
		/// <summary>
		/// Backing lists wrapped by ModuleEndPorts and MotorEndPorts. They are refilled in place,
		/// so the wrappers must be told with ResetBindings after each refill.
		/// </summary>
		private List<ComboboxValue> _moduleEndPorts;
		private List<ComboboxValue> _motorEndPorts;

		private ComboboxValue _selectedModuleEndDevice;
		private ComboboxValue _selectedMotorEndDevice;
		private ComboboxValue _selectedModuleEndPort;
		private ComboboxValue _selectedMotorEndPort;

		public BindingList<ComboboxValue> ModuleEndDevices { get; set; }

		public BindingList<ComboboxValue> MotorEndDevices { get; set; }

		public BindingList<ComboboxValue> ModuleEndPorts { get; set; }

		public BindingList<ComboboxValue> MotorEndPorts { get; set; }
		/// <summary>
		/// True when neither selected port is the placeholder. A null port selection also counts as
		/// selected, since null differs from the placeholder id.
		/// </summary>
		public bool ArePortsSelected => SelectedModuleEndPort?.Id != "NotSelectedId" && SelectedMotorEndPort?.Id != "NotSelectedId";

		public ComboboxValue SelectedModuleEndDevice
		{
			get { return _selectedModuleEndDevice; }

			set
			{
				// Selections are compared by Id, so choosing an equal entry from a rebuilt list
				// causes no refresh or notification.
				if (_selectedModuleEndDevice?.Id != value?.Id)
				{
					_selectedModuleEndDevice = value;
					// This end's ports are rebuilt for the new device and the first one is
					// selected. For a device with ports A and B the list becomes [A, B,
					// placeholder] and A is selected. A device without ports leaves only the
					// placeholder.
					ResetModuleEndPorts();

					UpdateMotorEndPortsBySelection();
					// The motor-end device list is filtered again against the new module-end
					// device.
					UpdateMotorEndDevices();

					_mediator.Notify(this, ConfigurationSelectionType.PortSelection);
				}
			}
		}

		public ComboboxValue SelectedMotorEndDevice
		{
			get { return _selectedMotorEndDevice; }

			set
			{
				if (_selectedMotorEndDevice?.Id != value?.Id)
				{
					_selectedMotorEndDevice = value;
					ResetMotorEndPorts();

					UpdateModuleEndPortsBySelection();
					UpdateModuleEndDevices();

					_mediator.Notify(this, ConfigurationSelectionType.PortSelection);
				}
			}
		}

		public ComboboxValue SelectedModuleEndPort
		{
			get { return _selectedModuleEndPort; }

			set
			{
				if (_selectedModuleEndPort?.Id != value?.Id)
				{
					_selectedModuleEndPort = value;

					// A null value is stored, but the other end is not refreshed and the mediator
					// is not told. The Update extension can pass null when no port matches.
					if (value != null)
					{
						UpdateMotorEndPortsBySelection();

						_mediator.Notify(this, ConfigurationSelectionType.PortSelection);
					}
				}
			}
		}

		public ComboboxValue SelectedMotorEndPort
		{
			get { return _selectedMotorEndPort; }

			set
			{
				if (_selectedMotorEndPort?.Id != value?.Id)
				{
					_selectedMotorEndPort = value;

					if (value != null)
					{
						UpdateModuleEndPortsBySelection();

						_mediator.Notify(this, ConfigurationSelectionType.PortSelection);
					}
				}
			}
		}

		/// <summary>
		/// When nothing is selected, falls back to the device of the connection being edited. When
		/// the placeholder is selected, its id "NotSelectedId" is passed on to the controller and
		/// to FillUpPorts.
		/// </summary>
		private string SelectedMotorEndDeviceId => _selectedMotorEndDevice?.Id?.ToString() ?? _connection?.MotorEndDevice?.Id;
		private string SelectedModuleEndDeviceId => _selectedModuleEndDevice?.Id?.ToString() ?? _connection?.ModuleEndDevice?.Id;

		public ICommand RemoveSelectedEndsCommand { get; set; }

		public DevicePortSelectorViewModel(IDevicePortSelectorController controller, ISizerGlobalization sizerGlobalization, DriveCliqConnection currentConnection) : base(null)
		{
			_controller = controller;
			_connection = currentConnection;

			_globalization = sizerGlobalization;
		}

		public void Initialize()
		{
			_controller.Initialize();

			_moduleEndPorts = new List<ComboboxValue>();
			_motorEndPorts = new List<ComboboxValue>();

			ModuleEndPorts = new BindingList<ComboboxValue>(_moduleEndPorts);
			MotorEndPorts = new BindingList<ComboboxValue>(_motorEndPorts);

			UpdateModuleEndDevices();
			UpdateMotorEndDevices();

			// Backing fields are set directly here so that the setters' rebuilds and mediator
			// notifications do not fire during setup.
			_selectedModuleEndDevice = ModuleEndDevices.FirstOrDefault(x => x.Id.Equals("NotSelectedId"));
			_selectedMotorEndDevice = MotorEndDevices.FirstOrDefault(x => x.Id.Equals("NotSelectedId"));

			if (_connection != null)
			{
				var selectModule = ModuleEndDevices.FirstOrDefault(x => x.Id.Equals(_connection.ModuleEndDevice?.Id));
				if (selectModule != null)
				{
					_selectedModuleEndDevice = selectModule;
				}

				var selectMotor = MotorEndDevices.FirstOrDefault(x => x.Id.Equals(_connection.MotorEndDevice?.Id));
				if (selectMotor != null)
				{
					_selectedMotorEndDevice = selectMotor;
				}

				// Builds both port lists for the preselected devices. It runs before the
				// connection's own ports are looked up, because that lookup searches these lists
				// by their displayed text.
				InitializePorts();

				var firstModuleEnd = _moduleEndPorts.FirstOrDefault(x => x.Value.Equals(PortConverter.ToPortText(_connection.ModuleEndPort)));

				if (firstModuleEnd != null)
				{
					_selectedModuleEndPort = firstModuleEnd;
					// When both ends use the same device, the port already taken by the module end
					// is removed from the motor end's list so it cannot be chosen twice.
					if (_selectedModuleEndDevice == _selectedMotorEndDevice)
					{
						var removeModuleEndPort = _motorEndPorts.FirstOrDefault(x => x.Value.Equals(PortConverter.ToPortText(_connection.ModuleEndPort)));
						if (removeModuleEndPort != null)
						{
							_motorEndPorts.Remove(removeModuleEndPort);
						}
					}
				}

				var firstMotorEnd = _motorEndPorts.FirstOrDefault(x => x.Value.Equals(PortConverter.ToPortText(_connection.MotorEndPort)));

				if (firstMotorEnd != null)
				{
					_selectedMotorEndPort = firstMotorEnd;
					if (_selectedModuleEndDevice == _selectedMotorEndDevice)
					{
						var removeMotorEndPort = _moduleEndPorts.FirstOrDefault(x => x.Value.Equals(PortConverter.ToPortText(_connection.MotorEndPort)));
						if (removeMotorEndPort != null)
						{
							_moduleEndPorts.Remove(removeMotorEndPort);
						}
					}
				}
			}
			else
			{
				// A new connection has no device, so each port list holds only the placeholder,
				// and the placeholder is selected.
				_moduleEndPorts.Add(new ComboboxValue("NotSelectedId", _globalization.GetTranslatedText("ID_NotSelected")));
				_motorEndPorts.Add(new ComboboxValue("NotSelectedId", _globalization.GetTranslatedText("ID_NotSelected")));
				_selectedModuleEndPort = ModuleEndPorts.FirstOrDefault(x => x.Id.Equals("NotSelectedId"));
				_selectedMotorEndPort = MotorEndPorts.FirstOrDefault(x => x.Id.Equals("NotSelectedId"));
				ModuleEndPorts.ResetBindings();
				MotorEndPorts.ResetBindings();
			}

			RemoveSelectedEndsCommand = new DelegateCommand(OnRemoveSelectedEndsCommandExecute);
		}

		public void Deinitialize()
		{
			_controller.Deinitialize();
		}

		private void OnRemoveSelectedEndsCommandExecute()
		{
			// The setters rebuild the port lists and notify the mediator only if the selection
			// actually changes.
			SelectedModuleEndDevice = ModuleEndDevices.FirstOrDefault(x => x.Id.Equals("NotSelectedId"));
			SelectedMotorEndDevice = MotorEndDevices.FirstOrDefault(x => x.Id.Equals("NotSelectedId"));

			UpdateModuleEndDevices();
			UpdateModuleEndPortsBySelection();
			UpdateMotorEndDevices();
			UpdateMotorEndPortsBySelection();

			// The device setters do not raise PropertyChanged themselves, so the view is told
			// here.
			OnPropertyChanged(nameof(SelectedModuleEndDevice));
			OnPropertyChanged(nameof(SelectedMotorEndDevice));

			_mediator.Notify(this, ConfigurationSelectionType.PortSelection);
		}

		private void UpdateMotorEndDevices()
		{
			var motorEndDeviceIds = _controller.GetFilteredMotorEndsForModuleEnd(SelectedModuleEndDeviceId).Select(x => new ComboboxValue(x.Id, x.FullName)).ToList();
			// The collection initializer adds the placeholder after the controller's devices, so
			// it is always last. A new instance replaces the old one, which is why the property
			// itself is announced.
			MotorEndDevices = new BindingList<ComboboxValue>(motorEndDeviceIds) { new ComboboxValue("NotSelectedId", _globalization.GetTranslatedText("ID_NotSelected")) };
			OnPropertyChanged(nameof(MotorEndDevices));
		}

		private void UpdateModuleEndDevices()
		{
			var motorEndDeviceIds = _controller.GetFilteredModuleEndsForMotorEnd(SelectedMotorEndDeviceId).Select(x => new ComboboxValue(x.Id, x.FullName)).ToList();
			ModuleEndDevices = new BindingList<ComboboxValue>(motorEndDeviceIds) { new ComboboxValue("NotSelectedId", _globalization.GetTranslatedText("ID_NotSelected")) };
			OnPropertyChanged(nameof(ModuleEndDevices));
		}

		private void InitializePorts()
		{
			FillUpModuleEndPorts();
			_selectedModuleEndPort = _moduleEndPorts.FirstOrDefault(x => x.Id.Equals("NotSelectedId"));
			FillUpMotorEndPorts();
			_selectedMotorEndPort = MotorEndPorts.FirstOrDefault(x => x.Id.Equals("NotSelectedId"));
			ModuleEndPorts.ResetBindings();
			MotorEndPorts.ResetBindings();
		}

		private void ResetModuleEndPorts()
		{
			FillUpModuleEndPorts();
			ModuleEndPorts.ResetBindings();
			_selectedModuleEndPort = _moduleEndPorts.FirstOrDefault();
			OnPropertyChanged(nameof(SelectedModuleEndPort));
		}

		private void ResetMotorEndPorts()
		{
			FillUpMotorEndPorts();
			MotorEndPorts.ResetBindings();
			_selectedMotorEndPort = _motorEndPorts.FirstOrDefault();
			OnPropertyChanged(nameof(SelectedMotorEndPort));
		}

		private void UpdateMotorEndPortsBySelection()
		{
			FillUpMotorEndPorts();
			MotorEndPorts.ResetBindings();
		}

		private void UpdateModuleEndPortsBySelection()
		{
			FillUpModuleEndPorts();
			ModuleEndPorts.ResetBindings();
		}

		private void FillUpMotorEndPorts()
		{
			FillUpPorts(_motorEndPorts, SelectedMotorEndDeviceId);
		}

		private void FillUpModuleEndPorts()
		{
			FillUpPorts(_moduleEndPorts, SelectedModuleEndDeviceId);
		}

		private void FillUpPorts(List<ComboboxValue> ports, string selectedEndpointId)
		{
			ports.Clear();
			// No endpoint matches a null or placeholder id, so in those cases the list ends up
			// holding only the placeholder.
			var endPoint = _controller.AvailableEndpointsAndPorts.FirstOrDefault(x => x.Id == selectedEndpointId);
			if (endPoint != null)
			{
				var portList = endPoint.Ports.Select(x =>
				{
					var convertedPort = PortConverter.ToPortText(x.Port);
					// The converted port text serves as both Id and display value. Selection
					// lookups by Id therefore compare against PortConverter.ToPortText.
					return new ComboboxValue(convertedPort, convertedPort);
				});
				ports.AddRange(portList);
			}

			ports.Add(new ComboboxValue("NotSelectedId", _globalization.GetTranslatedText("ID_NotSelected")));
		}
	}

	internal static class DevicePortSelectorViewModelExtensions
	{
		/// <summary>
		/// Selects the ends and ports described by param. First both devices are reset to the
		/// placeholder. If the source endpoint appears among the module-end devices, source maps to
		/// the module end and target to the motor end; otherwise the two are swapped. The module
		/// device is always set first, because that refilters the motor-end list that is searched
		/// next. First throws if the placeholder is missing from a device list.
		/// </summary>
		public static void Update(this DevicePortSelectorViewModel viewModel, AddConnectionParam param)
		{
			if (viewModel != null && param != null)
			{
				viewModel.SelectedModuleEndDevice = viewModel.ModuleEndDevices.First(x => x.Id.Equals("NotSelectedId"));
				viewModel.SelectedMotorEndDevice = viewModel.MotorEndDevices.First(x => x.Id.Equals("NotSelectedId"));
				var moduleEnd = viewModel.ModuleEndDevices.FirstOrDefault(x => x.Id.Equals(param.SourceEndpointId));
				if (moduleEnd != null)
				{
					viewModel.SelectedModuleEndDevice = moduleEnd;
					var moduleEndPort = viewModel.ModuleEndPorts.FirstOrDefault(x => x.Id.Equals(PortConverter.ToPortText(param.SourcePort)));
					viewModel.SelectedModuleEndPort = moduleEndPort;
					var motorEnd = viewModel.MotorEndDevices.FirstOrDefault(x => x.Id.Equals(param.TargetEndpointId));
					viewModel.SelectedMotorEndDevice = motorEnd;
					var motorEndPort = viewModel.MotorEndPorts.FirstOrDefault(x => x.Id.Equals(PortConverter.ToPortText(param.TargetPort)));
					viewModel.SelectedMotorEndPort = motorEndPort;
				}
				else
				{
					var motorEnd = viewModel.ModuleEndDevices.FirstOrDefault(x => x.Id.Equals(param.TargetEndpointId));
					viewModel.SelectedModuleEndDevice = motorEnd;
					var moduleEndPort = viewModel.ModuleEndPorts.FirstOrDefault(x => x.Id.Equals(PortConverter.ToPortText(param.TargetPort)));
					viewModel.SelectedModuleEndPort = moduleEndPort;
					var moduleEnd2 = viewModel.MotorEndDevices.FirstOrDefault(x => x.Id.Equals(param.SourceEndpointId));
					viewModel.SelectedMotorEndDevice = moduleEnd2;
					var motorEndPort = viewModel.MotorEndPorts.FirstOrDefault(x => x.Id.Equals(PortConverter.ToPortText(param.SourcePort)));
					viewModel.SelectedMotorEndPort = motorEndPort;
				}
			}
		}
	}
}
