/*
 * Coordinates a network configurator across three modes: logical, physical and 24 V DC. One state
 * object per mode is held, and most queries and view updates are forwarded to whichever one
 * CurrentConfiguratorType has made active. The class also owns the current selection, replacing it
 * with a new list on each change and announcing that through SelectedObjectsChanged. It relays
 * culture changes as a PropertyChanged notification. It also works out which devices need
 * redrawing from recorded change entries. CurrentConfiguratorType must be set before any member
 * that reads _coreState is used.
 */
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using static Cyravex.Base.SelectionTool.GlobalConstants;
using Cyravex.Base.SelectionTool.Helper;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Plugin;
using Cyravex.State;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Configurator;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Mvvm;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using DeviceType = Cyravex.Business.SelectionTool.Model.DeviceType;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Core
{
	public class ConfiguratorCore : INotifyPropertyChanged, IDisposable
	{
		/// <summary>
		/// Property name raised through PropertyChanged when the culture changes, so listeners can
		/// refresh localized text; no property of this name exists on the class.
		/// </summary>
		public const string LocaleTextTextChanged = "LocaleTextTextChanged";

		/// <summary>
		/// One state instance per configurator mode is created up front and reused, so switching
		/// modes keeps each mode's own state, such as its zoom factor.
		/// </summary>
		private readonly ConfiguratorCoreState _logicalConfiguratorState = new LogicalConfiguratorState();
		private readonly ConfiguratorCoreState _physicalConfiguratorState = new PhysicalConfiguratorState();
		/// <summary>
		/// Built in the constructor rather than inline because it needs the PSU assistant
		/// presenter.
		/// </summary>
		private readonly ConfiguratorCoreState _dc24VoltConfiguratorState;
		/// <summary>
		/// Stays null until CurrentConfiguratorType is first assigned; every forwarding member
		/// dereferences it.
		/// </summary>
		private ConfiguratorCoreState _coreState;
		private IEnumerable<object> _selectedObjects;
		private ObservableCollection<Project> _selectedProjects;

		public ConfiguratorCore(
			IChangeTrackingService changeTrackingService,
			ICalculationServiceLocator calculationServiceLocator,
			IPsuAssistantPresenter psuAssistantPresenter,
			IAccessoryTypeService accessoryTypeService,
			IStateMachineClientApplication applicationSateMachine,
			ICommercialService commercialService,
			IConfigurationWizardService configurationWizardService,
			IDeviceFactoryService deviceFactoryService,
			IGroupService groupService,
			ILocaleAppComponent localeAppComponent,
			ITextAppComponent localeText,
			IMlfbSearchService mlfbSearchService,
			IPluginRepository pluginRepository,
			IProductService productService,
			IRuleViolationsInformationService ruleViolationService,
			ISolutionGraph solutionGraph,
			IPopupService popupService = null)
		{
			PopupService = popupService;
			_dc24VoltConfiguratorState = new Dc24VoltConfiguratorState(psuAssistantPresenter);
			LocaleAppComponent = localeAppComponent;
			// Unhooked in Dispose, which removes the only reference the locale component holds
			// back to this instance.
			LocaleAppComponent.CultureChanged += OnLocalAppComponent;
			ChangeTracking = changeTrackingService;
			_selectedObjects = new List<object>();
			CalculationServiceLocator = calculationServiceLocator;
			AccessoryTypeService = accessoryTypeService;
			ApplicationSateMachine = applicationSateMachine;
			CommercialService = commercialService;
			ConfigurationWizardService = configurationWizardService;
			DeviceFactoryService = deviceFactoryService;
			GroupService = groupService;
			LocaleText = localeText;
			MlfbSearchService = mlfbSearchService;
			PluginRepository = pluginRepository;
			ProductService = productService;
			RuleViolationService = ruleViolationService;
			SolutionGraph = solutionGraph;
		}

		public event Action<AdditionalInfoTypes, PortConnection> OpenAdditionalInfoRequested;
		public event PropertyChangedEventHandler PropertyChanged;
		public event Action<IEnumerable<object>> SelectedObjectsChanged;

		public IAccessoryTypeService AccessoryTypeService { get; }

		public IStateMachineClientApplication ApplicationSateMachine { get; }
		public ICalculationServiceLocator CalculationServiceLocator { get; }

		public IChangeTrackingService ChangeTracking { get; }
		public ICommercialService CommercialService { get; }
		public IConfigurationWizardService ConfigurationWizardService { get; }

		public ConfiguratorTypes CurrentConfiguratorType
		{
			get => _coreState.ConfiguratorType;
			set
			{
				// Swaps the active state object; an unrecognised value returns without changing
				// the current mode.
				switch (value)
				{
					case ConfiguratorTypes.Logical:
						_coreState = _logicalConfiguratorState;
						return;
					case ConfiguratorTypes.Physical:
						_coreState = _physicalConfiguratorState;
						return;
					case ConfiguratorTypes.Dc24Volt:
						_coreState = _dc24VoltConfiguratorState;
						return;
					default:
						return;
				}
			}
		}

		/// <summary>
		/// Not cached: the locator is asked again on every read, passing the current product
		/// service.
		/// </summary>
		public IDc24VoltCalculationService Dc24VoltCalculationService =>
			CalculationServiceLocator.GetDc24VoltCalculationService(ProductService);

		public IDeviceFactoryService DeviceFactoryService { get; }
		public IGroupService GroupService { get; }
		public ImageTypes ImageType => _coreState.ImageType;
		public bool IsDragging => _coreState.IsDragging;
		public ILocaleAppComponent LocaleAppComponent { get; }
		public ITextAppComponent LocaleText { get; }
		public IMlfbSearchService MlfbSearchService { get; }
		public bool MultiSelectionMode { get; set; }
		public IPluginRepository PluginRepository { get; }
		public IProductService ProductService { get; }
		public IPopupService PopupService { get; }
		public IRuleViolationsInformationService RuleViolationService { get; }

		public IEnumerable<object> SelectedObjects
		{
			get => _selectedObjects;
			set
			{
				// Null is normalised to an empty list, so readers never see null, and the change
				// event fires even when the value is the same as before.
				_selectedObjects = value ?? new List<object>();
				RaiseSelectedObjectsChanged(_selectedObjects);
			}
		}

		public ObservableCollection<Project> SelectedProjects =>
			_selectedProjects ?? (_selectedProjects = new ObservableCollection<Project>());

		public ISolutionGraph SolutionGraph { get; }

		/// <summary>
		/// In multi-selection mode a copy of the selection is extended and reassigned, so the
		/// setter raises the change event. No duplicate check is made, so the same object can be
		/// listed twice. Otherwise the selection is replaced by this one object.
		/// </summary>
		public void AddSelectedIdentifiable(object identifiable)
		{
			if (MultiSelectionMode)
			{
				var selectedObjects = SelectedObjects.ToList();
				selectedObjects.Add(identifiable);
				SelectedObjects = selectedObjects;
			}
			else
			{
				SelectedObjects = new List<object> { identifiable };
			}
		}

		public void ConnectNetwork(NetworkInterfaceViewModel sender, NetworkInterfaceViewModel reciever)
		{
			_coreState.ConnectNetwork(sender, reciever);
		}

		/// <summary>
		/// Requires the interface's parent device to already have logical X and Y positions,
		/// otherwise throws; the connection itself is made by running a ConnectWithNetworkCommand
		/// pairing the interface with the network.
		/// </summary>
		public void ConnectNetworkInterfaceWithNetwork(
			Network network,
			NetworkInterface networkInterface,
			double? deviceHeight)
		{
			ArgumentNullException.ThrowIfNull(network, nameof(network));
			ArgumentNullException.ThrowIfNull(networkInterface, nameof(networkInterface));

			var currentDevice = SolutionGraph.GetParent<Device>(networkInterface);
			if (currentDevice.LogicalNetworkProperties.X == null)
			{
				throw new NetworkConfiguratorException("device has no LogicalNetworkX");
			}

			if (currentDevice.LogicalNetworkProperties.Y == null)
			{
				throw new NetworkConfiguratorException("device has no LogicalNetworkY");
			}

			var connectCommand = new ConnectWithNetworkCommand
			{
				LeftConnection = new LogicalConnectionMetaInfo
				{
					NetworkInterface = networkInterface
				},
				Network = new LogicalConnectionMetaInfo
				{
					Network = network
				}
			};

			connectCommand.Execute(null);
		}

		/// <summary>
		/// Matches by Id only, and only when both objects are Identifiable or both are
		/// IdentifiableAssociation. An Identifiable never matches an association even with an equal
		/// Id.
		/// </summary>
		public bool ContainsSelectedIdentifiable(object identifiable)
		{
			if (!SelectedObjects.Any())
			{
				return false;
			}

			foreach (var selectedObject in SelectedObjects)
			{
				if (selectedObject is Identifiable selectedIdentifiable &&
					identifiable is Identifiable argIdentifiable)
				{
					if (selectedIdentifiable.Id == argIdentifiable.Id)
					{
						return true;
					}
				}
				else if (selectedObject is IdentifiableAssociation selectedAssociation &&
						 identifiable is IdentifiableAssociation argAssociation &&
						 selectedAssociation.Id == argAssociation.Id)
				{
					return true;
				}
			}

			return false;
		}

		public PlacementLocations ConvertConfiguratorType() => _coreState.ConvertedConfiguratorType;

		/// <summary>
		/// Chooses the properties view model by runtime type. Devices, networks and interfaces are
		/// built by the active mode state; transmission media and ports are built the same way in
		/// every mode. Connections and 24 V redundancy networks get null, meaning no properties
		/// panel. Any other type throws.
		/// </summary>
		public InformationBaseViewModel CreatePropertiesViewModel(ConfiguratorCore configuratorCore, object item)
		{
			if (item is Device)
			{
				return _coreState.CreateDevicePropertiesViewModel(this, item as Device);
			}

			if (item is Network network)
			{
				if (network.NetworkType == "Dc24VoltRedundancy")
				{
					return null;
				}

				return _coreState.CreateNetworkPropertiesViewModel(configuratorCore, network);
			}

			if (item is NetworkInterface)
			{
				return _coreState.CreateNetworkInterfacePropertiesViewModel(configuratorCore, item as NetworkInterface);
			}

			if (item is ITransmissionMedium)
			{
				return new TransmissionMediumPropertiesViewModel(configuratorCore, item as ITransmissionMedium);
			}

			if (item is Port)
			{
				return new PortPropertiesViewModel(configuratorCore, item as Port);
			}

			if (item is LogicalConnection || item is PhysicalConnection)
			{
				return null;
			}

			throw new InvalidOperationException(
				$"There is no InformationViewModel for elements of type {item.GetType()}.");
		}

		/// <summary>
		/// Unsubscribes from culture changes, then Reset raises SelectedObjectsChanged with an
		/// empty list and empties SelectedProjects.
		/// </summary>
		public void Dispose()
		{
			LocaleAppComponent.CultureChanged -= OnLocalAppComponent;

			Reset();
		}

		public (double X, double Y) FindFreeDevicePosition(Device device) => _coreState.FindFreeDevicePosition(device);

		/// <summary>
		/// The device family is looked up by type id and paired with it into a DeviceType, which
		/// selects the calculation details service.
		/// </summary>
		public ICalculationDetailsService GetCalculationDetailsService(Device device)
		{
			var deviceType = ProductService.GetDeviceFamily(device.DeviceTypeId);
			var type = new DeviceType(device.DeviceTypeId, deviceType);
			return CalculationServiceLocator.GetCalculationDetailsService(type, ProductService);
		}

		public IEnumerable<object> GetChangedIdentifiables() => _coreState.GetChangedIdentifiables();

		/// <summary>
		/// Logical and physical modes share one list of network types; the 24 V mode has its own,
		/// and any other mode gets none.
		/// </summary>
		public IEnumerable<string> GetCompatibleNetworkTypes()
		{
			switch (CurrentConfiguratorType)
			{
				case ConfiguratorTypes.Logical:
				case ConfiguratorTypes.Physical:
					return NetworkTypes.LogicalPhysicalTypes;
				case ConfiguratorTypes.Dc24Volt:
					return NetworkTypes.Dc24VoltTypes;
				default:
					return Enumerable.Empty<string>();
			}
		}

		public bool GetConnectionStatus(NetworkInterfaceViewModel networkInterfaceViewModel) =>
			_coreState.GetConnectionStatus(networkInterfaceViewModel);

		public string GetDeviceTypeIdTextShort(Device device) =>
			ProductService.GetTextShort(device.DeviceTypeId, LocaleAppComponent.CurrentCulture);

		public IGraphicPresenterArea GetGraphicPresenter(Article article, string fallbackDeviceType) =>
			NetworkConfiguratorPlacementHelper.GetGraphicPresenter(article, fallbackDeviceType, SolutionGraph);

		public string GetGraphicType() => _coreState.GraphicType;

		public IEnumerable<LogicalConnection> GetLogicalConnections() => _coreState.GetLogicalConnections(this);

		public IEnumerable<Article> GetNetworkCompatibleArticles(Device device) =>
			_coreState.GetNetworkCompatibleArticles(device);

		public IEnumerable<NetworkInterface> GetNetworkInterfaces(Article article) =>
			_coreState.GetNetworkInterfaces(article);

		public NetworkPlacement GetNetworkProperties(Device device) => _coreState.GetNetworkProperties(device);

		public IEnumerable<Network> GetNetworks() => _coreState.GetNetworks();

		public void DefineNetworkElements(ConfiguratorViewModel configuratorViewModel) =>
			_coreState.DefineNetworkElements(configuratorViewModel);

		public IEnumerable<Network> GetNetworks(Device device) => _coreState.GetNetworks(device);

		/// <summary>
		/// Collects unplaced devices directly under the project, then recurses into each
		/// ExtensibleGroup sub-project. The combined sequence is sorted by name once more, so
		/// nested results end up interleaved alphabetically rather than grouped by sub-project.
		/// </summary>
		public IOrderedEnumerable<Device> GetOrderedNotPlacedDevices(Project project)
		{
			var directDevices = ProjectHelper.GetDirectDevices(SolutionGraph, project, false)
					.Where(IsNotPlaced);

			var devicesFromGroups = ProjectHelper.GetProjects(SolutionGraph, project)
				.OfType<ExtensibleGroup>()
				.SelectMany(GetOrderedNotPlacedDevices);

			return directDevices
				.Concat(devicesFromGroups)
				.OrderBy(d => d.Name);
		}

		/// <summary>
		/// Yields nothing unless the application is in a module-selected state, the device type has
		/// a plugin device type, and the selected application module resolves. Only entries of type
		/// PluginDeviceModule are returned.
		/// </summary>
		public IEnumerable<PluginDeviceModule> GetPluginModules(Device device)
		{
			var applicationModuleState = ApplicationSateMachine.GetCurrentState() as ApplicationModuleSelectedState;
			if (applicationModuleState == null)
			{
				return Enumerable.Empty<PluginDeviceModule>();
			}

			var pluginDeviceType = PluginRepository.GetPluginDeviceType(device.DeviceTypeId) as PluginDeviceType;
			if (pluginDeviceType == null)
			{
				return Enumerable.Empty<PluginDeviceModule>();
			}

			var applicationModule = PluginRepository.GetProgramModule(applicationModuleState.AppModule);
			if (applicationModule is null)
			{
				return Enumerable.Empty<PluginDeviceModule>();
			}

			var programModules = pluginDeviceType.GetProgramModules(applicationModule);
			return programModules == null
				? Enumerable.Empty<PluginDeviceModule>()
				: programModules.OfType<PluginDeviceModule>();
		}

		public IEnumerable<Port> GetPorts(Article article) => _coreState.GetPorts(article);
		public double GetZoomFactor() => _coreState.ZoomFactor;

		/// <summary>
		/// IsPlaced is compared with true, so both false and null count as not placed.
		/// </summary>
		private bool IsNotPlaced(Device device) => _coreState.GetNetworkProperties(device).IsPlaced != true;

		/// <summary>
		/// Shows the named configurator first and restores the given selection afterwards, so the
		/// selection change is raised once that configurator has been shown.
		/// </summary>
		public void NavigateBack(IEnumerable<object> selectedObjects, string configuratorName)
		{
			var command = new ShowNetworkConfiguratorCommand();
			command.Execute(configuratorName);
			SelectedObjects = selectedObjects;
		}

		private void OnLocalAppComponent(object sender, CultureEventArgs cultureEventArgs)
		{
			OnPropertyChanged(LocaleTextTextChanged);
		}

		private void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public void OpenAdditionalInfo(AdditionalInfoTypes type, PortConnection portConnection)
		{
			OpenAdditionalInfoRequested?.Invoke(type, portConnection);
		}

		public void OpenConfigurator(Device device) => _coreState.OpenConfigurator(this, device);

		private void RaiseSelectedObjectsChanged(IEnumerable<object> selectedObjects)
		{
			SelectedObjectsChanged?.Invoke(selectedObjects);
		}

		/// <summary>
		/// Removes the first element equal to the argument from a copy of the selection. If nothing
		/// matches, the copy is unchanged but the change event still fires.
		/// </summary>
		public void RemoveSelectedIdentifiable(IIdentifiable<string> identifiable)
		{
			if (identifiable == null)
			{
				return;
			}

			var selectedObjects = SelectedObjects.ToList();
			selectedObjects.Remove(identifiable);
			SelectedObjects = selectedObjects;
		}

		public void Reset()
		{
			SelectedObjects = null;
			SelectedProjects.Clear();
		}

		/// <summary>
		/// The placement is marked placed and visible; a missing X, Y or Z index is stored as 0.
		/// </summary>
		public void SetPlacementInformation(
			Cyravex.Base.Prism.SelectionTool.Commands.Business.NetworkingPlacementChangedCommand.PlacementTuple tuple)
		{
			var networkProperties = GetNetworkProperties(tuple.Device);
			networkProperties.Placement = true;
			networkProperties.Visibility = true;
			networkProperties.X = tuple.X ?? default;
			networkProperties.Y = tuple.Y ?? default;
			networkProperties.Z = tuple.ZIndex ?? default;
		}

		public void SetZoomFactor(double value) => _coreState.ZoomFactor = value;

		public void UpdateRegionForChangedPosition(Device device, ConfiguratorViewModel configuratorViewModel)
		{
			_coreState.UpdateRegionForChangedPositionDevice(device, configuratorViewModel);
		}

		public void UpdateRegionForChangedPositionArticle(Article article, ConfiguratorViewModel configuratorViewModel)
		{
			_coreState.UpdateRegionForChangedPositionArticle(article, configuratorViewModel);
		}

		/// <summary>
		/// Each recorded entry holds the changed object first, followed by details of the change.
		/// This step works out which devices must be redrawn. An empty inner entry makes First
		/// throw. Networks whose records show only a Y move or a rename are split off for a lighter
		/// refresh.
		/// </summary>
		public void UpdateRegionForRecordedObjects(IEnumerable<IEnumerable<object>> recordedObjects,
			ConfiguratorViewModel configuratorViewModel)
		{
			var recordedObjectList = recordedObjects.ToList();
			var firstOrDefaults = recordedObjectList.Select(recordedObject => recordedObject.First()).ToList();
			var changedDevices = firstOrDefaults.OfType<Device>().Distinct().ToList();
			var handledDevices = new List<Device>();
			var changedNetworkInterfaces = firstOrDefaults.OfType<NetworkInterface>().Distinct().ToList();
			var changedLogicalConnections = firstOrDefaults.OfType<LogicalConnection>().Distinct().ToList();
			var changedPorts = firstOrDefaults.OfType<Port>().Distinct().ToList();
			var changedConnections = firstOrDefaults.OfType<Connection>().Distinct().ToList();
			var changedNetworks = firstOrDefaults.OfType<Network>().Distinct().ToList();
			var changedNetworksExceptMovedOrRenamedOnly =
				changedNetworks.Where(n => !WasOnlyMovedOrRenamed(recordedObjectList, n)).ToList();
			// Except is deferred, so this sequence is evaluated only when the refresh below
			// enumerates it. A network added to the other list through an interface in the loops
			// below is therefore left out of the lighter refresh.
			var changedNetworksMovedOrRenamedOnly = changedNetworks.Except(changedNetworksExceptMovedOrRenamedOnly);

			// A changed logical connection counts as a change to its network interface, so that
			// interface is queued as well.
			foreach (var interfaceOfLogicalConnection in from logicalConnection in changedLogicalConnections
				let networkInterface = logicalConnection.NetworkInterface
				where !changedNetworkInterfaces.Contains(networkInterface)
				select networkInterface)
			{
				changedNetworkInterfaces.Add(interfaceOfLogicalConnection);
			}

			// Every changed interface marks its network as fully changed, so all devices on that
			// network get redrawn.
			foreach (var networkInterface in changedNetworkInterfaces)
			{
				var network = NetworkHelper.GetNetwork(SolutionGraph, networkInterface);
				if (network is not null && !changedNetworksExceptMovedOrRenamedOnly.Contains(network))
				{
					changedNetworksExceptMovedOrRenamedOnly.Add(network);
				}
			}

			// Every device connected to a fully changed network is queued once; null entries and
			// devices already queued are skipped.
			foreach (var network in changedNetworksExceptMovedOrRenamedOnly)
			{
				foreach (var device in NetworkHelper.GetConnectedDevices(SolutionGraph, network))
				{
					if (device is null)
					{
						continue;
					}

					if (changedDevices.Contains(device) || handledDevices.Contains(device))
					{
						continue;
					}

					changedDevices.Add(device);
				}
			}

			// The owning device of each changed interface is added to the queue.
			foreach (var device in
				changedNetworkInterfaces.Select(ni => NetworkHelper.GetDeviceForNetworkInterface(SolutionGraph, ni)))
			{
				if (device is null)
				{
					continue;
				}

				if (changedDevices.Contains(device) || handledDevices.Contains(device))
				{
					continue;
				}

				changedDevices.Add(device);
			}

			// Devices owning changed ports are added as well, with the same null and duplicate
			// checks.
			foreach (var device in changedPorts.Select(port => NetworkHelper.GetDeviceForPort(SolutionGraph, port)))
			{
				if (device is null)
				{
					continue;
				}

				if (changedDevices.Contains(device) || handledDevices.Contains(device))
				{
					continue;
				}

				changedDevices.Add(device);
			}

			// Only connections of type IoDevice are followed to their device; other connection
			// types add nothing here.
			foreach (var device in changedConnections.Where(connection => connection.ConnectionType == "IoDevice")
				.Select(connection => IoControllerHelper.GetDeviceForConnection(SolutionGraph, connection)))
			{
				if (device is null)
				{
					continue;
				}

				if (changedDevices.Contains(device) || handledDevices.Contains(device))
				{
					continue;
				}

				changedDevices.Add(device);
			}

			// Changed devices are redrawn with true and the handled list with false. Networks that
			// were only moved or renamed are refreshed on their own, and the active state finishes
			// by updating connection visuals from the raw changed objects.
			configuratorViewModel.UpdateRegionBy(changedDevices, true);
			configuratorViewModel.UpdateRegionBy(handledDevices, false);

			configuratorViewModel.RefreshSpecificComponents(changedNetworksMovedOrRenamedOnly);
			_coreState.UpdateRegionForChangedConnections(configuratorViewModel, firstOrDefaults);
		}

		public void UpdateRegionForVisibilityChangedDevice(Device device, ConfiguratorViewModel configuratorViewModel)
		{
			_coreState.UpdateRegionForVisibilityChangedDevice(device, configuratorViewModel);
		}

		/// <summary>
		/// Examines every record whose first element is this network and returns false at the first
		/// one that is neither a Y move nor a rename. For example, [network, args whose NewItems
		/// are ("NetworkingPositionY", 40), Replace] passes, but a further [network,
		/// PropertyChanged for "Description"] makes the result false.
		/// </summary>
		private static bool WasOnlyMovedOrRenamed(IEnumerable<IEnumerable<object>> recordedObjects, Network network)
		{
			foreach (var recordedObject in recordedObjects)
			{
				var convertedRecordedObject = recordedObject.ToList();

				// The record's first element, read as a Network, is compared with != to skip
				// records for other objects.
				if (convertedRecordedObject[0] as Network != network)
				{
					continue;
				}

				// Three-element records are collection-change notifications. They pass only with a
				// Replace action whose new items are all key/value pairs keyed by
				// NetworkingPositionY.
				if (convertedRecordedObject.Count == 3)
				{
					if (convertedRecordedObject[1] is not NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
					{
						return false;
					}

					if (convertedRecordedObject[2] is not NotifyCollectionChangedAction.Replace)
					{
						return false;
					}

					foreach (var newItem in notifyCollectionChangedEventArgs.NewItems)
					{
						if (newItem is not KeyValuePair<string, object> kvp)
						{
							return false;
						}

						if (kvp.Key != nameof(Network.NetworkingPositionY))
						{
							return false;
						}
					}
				}
				else if (convertedRecordedObject.Count == 2)
				{
					if (convertedRecordedObject[1] is not ObjectChangedEventArgs objectChangedEventArgs)
					{
						return false;
					}

					if (objectChangedEventArgs is not { Action: ObjectChangedAction.PropertyChanged })
					{
						return false;
					}

					if (objectChangedEventArgs.PropertyChangedEventArgs.PropertyName != nameof(Network.Name))
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Only placed devices are affected, and a free spot is chosen only while X is null. Both X
		/// and Y are then taken from the search, so an existing Y is overwritten.
		/// </summary>
		public void SetNetworkPlacement(Device device)
		{
			var currentNetworkPlacement = GetNetworkProperties(device);

			if (currentNetworkPlacement.IsPlaced != true)
			{
				return;
			}

			if (currentNetworkPlacement.X == null)
			{
				var positionResult = FindFreeDevicePosition(device);
				currentNetworkPlacement.X = positionResult.X;
				currentNetworkPlacement.Y = positionResult.Y;
			}
		}
	}
}
