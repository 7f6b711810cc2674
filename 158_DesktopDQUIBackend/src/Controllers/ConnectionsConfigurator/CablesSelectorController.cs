/*
 * Collects the DriveCliq cables a user can pick for one connection and publishes them as three
 * lists: basic, first extension and second extension. The UI passes endpoint and cable settings to
 * RaiseConfigurationHasChanged. The controller works out the connectors at each cable end, builds
 * a query and hands it to a strategy. The strategy's ResultChanged event later fills the matching
 * dictionary and raises that list's change event. Initialize must run before queries are raised,
 * because the strategy and its state machine are created only there. The endpoints, the other
 * connections and the accessory list are fixed at construction and shared by every query.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.DQ.UI.Backend.ControllerContext;
using Desktop.DQ.UI.Backend.ControllerContext.Factories;
using Desktop.DQ.UI.Backend.Models;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;
using Shared.DQ.DomainServices;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.DomainServices.Interfaces.Database;

namespace Desktop.DQ.UI.Backend.Controllers.ConnectionsConfigurator;

public sealed class CablesSelectorController : IController
{
	private readonly IEnumerable<DriveCliqEndpoint> _driveCliqEndpoints;
	private readonly IEnumerable<DriveCliqConnection> _driveCliqConnections;
	/// <summary>
	/// The connection being edited; it is left out of the connection list passed to each
	/// bundled-cable query.
	/// </summary>
	private readonly DriveCliqConnection _currentDriveCliqConnection;

	private readonly DriveCliqConnectorHandler _driveCliqConnectorHandler;
	private readonly IDBAdapterForDriveCliq _driveCliqDbAdapter;
	private readonly ICableProvider _cableProvider;
	private readonly IGetDQCableByConfigControllerStrategyFactory _getCableByConfigControllerStrategyFactory;

	/// <summary>
	/// Assigned only in Initialize and null before it, so Deinitialize and
	/// RaiseConfigurationHasChanged depend on Initialize having run.
	/// </summary>
	private IGetDriveCliqCableByConfigControllerStrategy _getCableByConfigStrategy;
	private IControllerStateMachine _getCableByConfigStateMachine;

	public IEnumerable<DriveCliqAccessory> DriveCliqAccessories { get; }

	/// <summary>
	/// Maps each offered cable to the length its query result gave. A new result replaces the
	/// dictionary object, while ClearAvailableCables empties the existing one in place.
	/// </summary>
	public Dictionary<DriveCliqCable, double> AvailableBasicCables { get; private set; }
	public event EventHandler BasicCablesHaveChanged;

	public Dictionary<DriveCliqCable, double> Available1StExtensionCables { get; private set; }
	public event EventHandler FirstExtensionCablesHaveChanged;

	public Dictionary<DriveCliqCable, double> Available2NdExtensionCables { get; private set; }
	public event EventHandler SecondExtensionCablesHaveChanged;

	public CablesSelectorController(IDBAdapterForDriveCliq driveCliqDbAdapter,
		IGetDQCableByConfigControllerStrategyFactory getCableByConfigControllerStrategyFactory,
		ICableProvider cableProvider,
		IEnumerable<DriveCliqEndpoint> driveCliqEndpoints,
		IEnumerable<DriveCliqConnection> driveCliqConnections,
		DriveCliqConnection currentDriveCliqConnection)
	{
		_driveCliqDbAdapter = driveCliqDbAdapter;
		_getCableByConfigControllerStrategyFactory = getCableByConfigControllerStrategyFactory;
		_cableProvider = cableProvider;
		_driveCliqEndpoints = driveCliqEndpoints;
		_driveCliqConnections = driveCliqConnections;
		_currentDriveCliqConnection = currentDriveCliqConnection;

		// The accessories are read from the database once and shared with the connector handler
		// and the DriveCliqAccessories property.
		DriveCliqAccessories = _driveCliqDbAdapter.GetDriveCliqAccessories();

		_driveCliqConnectorHandler = new DriveCliqConnectorHandler(driveCliqEndpoints, DriveCliqAccessories);

		AvailableBasicCables = new Dictionary<DriveCliqCable, double>();
		Available1StExtensionCables = new Dictionary<DriveCliqCable, double>();
		Available2NdExtensionCables = new Dictionary<DriveCliqCable, double>();
	}

	public void Initialize()
	{
		(_getCableByConfigStrategy, _getCableByConfigStateMachine) = _getCableByConfigControllerStrategyFactory.Create();
		_getCableByConfigStrategy.ResultChanged += OnGetDriveCliqCableResultChanged;
		_getCableByConfigStateMachine.Initialize();
	}

	public void Deinitialize()
	{
		// The handler is detached before the state machine is shut down, so no result reaches this
		// controller after deinitialization.
		_getCableByConfigStrategy.ResultChanged -= OnGetDriveCliqCableResultChanged;
		_getCableByConfigStateMachine.Deinitialize();
	}

	public DriveCliqEndpoint GetEndpointById(string id)
	{
		return _driveCliqEndpoints.FirstOrDefault(x => x.Id == id);
	}

	/// <summary>
	/// Keeps only the connector choices that belong to the chosen option and leaves the rest null.
	/// For example, UTurn_Basic with bushing JackSocket and first extension RJ45 yields only
	/// CabinetWallCrossingConnector = JackSocket, with both extension connectors null. An option
	/// not listed in the switch keeps all three null.
	/// </summary>
	public CableConnectorsConfiguration GetConnectorsConfiguration(
		CableConfigurationOptions selectedCableConfigurationOption,
		DriveCliqAccessoryType? selectedBushingCableConnectorType,
		DriveCliqExtensionConnectorType? selected1StConnectorType,
		DriveCliqExtensionConnectorType? selected2NdConnectorType)
	{
		DriveCliqAccessoryType? cabinetWallCrossingConnector = null;
		DriveCliqExtensionConnectorType? firstExtensionConnector = null;
		DriveCliqExtensionConnectorType? secondExtensionConnector = null;

		switch (selectedCableConfigurationOption)
		{
			case CableConfigurationOptions.UTurn_Basic:
				if (selectedBushingCableConnectorType.HasValue) { cabinetWallCrossingConnector = selectedBushingCableConnectorType; }
				break;
			case CableConfigurationOptions.Direct_Basic:
				if (selectedBushingCableConnectorType.HasValue) { cabinetWallCrossingConnector = selectedBushingCableConnectorType; }
				// Direct_Basic takes the bushing and second-extension choices but ignores the
				// first-extension choice.
				if (selected2NdConnectorType.HasValue) { secondExtensionConnector = selected2NdConnectorType; }
				break;
			case CableConfigurationOptions.Extension_1Cable:
				if (selected1StConnectorType.HasValue) { firstExtensionConnector = selected1StConnectorType; }
				break;
			case CableConfigurationOptions.Extension_2Cables:
				if (selected1StConnectorType.HasValue) { firstExtensionConnector = selected1StConnectorType; }
				if (selected2NdConnectorType.HasValue) { secondExtensionConnector = selected2NdConnectorType; }
				break;
		}

		return new CableConnectorsConfiguration()
		{
			CableConfigurationOption = selectedCableConfigurationOption,
			CabinetWallCrossingConnector = cabinetWallCrossingConnector,
			FirstExtensionConnector = firstExtensionConnector,
			SecondExtensionConnector = secondExtensionConnector
		};
	}

	public void RaiseConfigurationHasChanged(EndpointConfigurationData endpointConfigurationData, CableConfigurationData cableConfigurationData)
	{
		// With missing input nothing is queried, and the current lists and events are left
		// untouched.
		if (endpointConfigurationData == null || cableConfigurationData == null)
		{
			return;
		}

		var (moduleEndConnectors, motorEndConnectors) = GetDriveCliqCableConnectors(endpointConfigurationData, cableConfigurationData);

		// A None connector at either end means the cable cannot be queried, so only the list for
		// this connection type is emptied and announced. Empty connector lists, which an unmatched
		// connection type produces, pass this check.
		if (moduleEndConnectors.Any(x => x == DriveCliqConnector.None) || motorEndConnectors.Any(x => x == DriveCliqConnector.None))
		{
			ClearAvailableCables(cableConfigurationData.ConnectionType);
			return;
		}

		var moduleEndpoint = GetEndpointById(endpointConfigurationData.ModuleEndDeviceId);
		var motorEndpoint = GetEndpointById(endpointConfigurationData.MotorEndDeviceId);
		// GetEndpointById yields null for an id not in the endpoint list, so either endpoint
		// passed here may be null.
		var is24VCoreNeeded = DriveCliqCableHelper.Is24VCoreNeeded(moduleEndpoint, motorEndpoint);

		// The bundled query sees every endpoint and every connection except the one being edited,
		// plus the same connectors, length and 24V decision as the single-cable query.
		var bundledCableQueryInput = new BundledCableQueryInput()
		{
			Endpoints = _driveCliqEndpoints,
			Connections = _driveCliqConnections.Except(_currentDriveCliqConnection).ToArray(),
			ModuleEndId = endpointConfigurationData.ModuleEndDeviceId,
			ModuleEndConnectors = moduleEndConnectors,
			MotorEndId = endpointConfigurationData.MotorEndDeviceId,
			MotorEndConnectors = motorEndConnectors,
			Length = cableConfigurationData.CableLength,
			Has24VCore = is24VCoreNeeded
		};

		var cableQueryInput = new CableQueryInput()
		{
			ArticleType = cableConfigurationData.ConnectionType,
			ModuleEndConnectors = moduleEndConnectors,
			MotorEndConnectors = motorEndConnectors,
			Length = cableConfigurationData.CableLength,
			Has24VCore = is24VCoreNeeded,
			IsTrailable = null,
			BundledCableInput = bundledCableQueryInput
		};

		// No result is returned here; matching cables come back through the strategy's
		// ResultChanged event, handled by OnGetDriveCliqCableResultChanged.
		_getCableByConfigStrategy.RaiseInputChanged(cableQueryInput);
	}

	/// <summary>
	/// A null argument gives null ids, so FirstOrDefault matches only an endpoint whose Id is null.
	/// The length is left entirely to the cable provider, and unlike the default length it may be
	/// null.
	/// </summary>
	public double? GetRecommendedCableLength(EndpointConfigurationData endpointConfigurationData)
	{
		var moduleEndpoint = GetEndpointById(endpointConfigurationData?.ModuleEndDeviceId);
		var motorEndpoint = GetEndpointById(endpointConfigurationData?.MotorEndDeviceId);

		return _cableProvider.GetRecommendedCableLength(moduleEndpoint, motorEndpoint);
	}

	public double GetDefaultCableLength(EndpointConfigurationData endpointConfigurationData)
	{
		var moduleEndpoint = GetEndpointById(endpointConfigurationData?.ModuleEndDeviceId);
		var motorEndpoint = GetEndpointById(endpointConfigurationData?.MotorEndDeviceId);

		return _cableProvider.GetDefaultCableLength(moduleEndpoint, motorEndpoint);
	}

	/// <summary>
	/// For a basic cable, both ends come from the chosen ports. An extension's module end instead
	/// depends on the preceding cable, which is looked up by order number. If that lookup yields
	/// null, a null connector is passed on. An unmatched connection type gives two empty lists.
	/// </summary>
	private (List<DriveCliqConnector> moduleEndConnectors, List<DriveCliqConnector> motorEndConnectors) GetDriveCliqCableConnectors(EndpointConfigurationData endpointConfigurationData, CableConfigurationData cableConfigurationData)
	{
		switch (cableConfigurationData.ConnectionType)
		{
			case ArticleAtConnectionType.BasicCable:
				return _driveCliqConnectorHandler.GetDriveCliqConnectorsForBasicCable(
					endpointConfigurationData.ModuleEndDeviceId, endpointConfigurationData.ModuleEndPort,
					endpointConfigurationData.MotorEndDeviceId, endpointConfigurationData.MotorEndPort,
					cableConfigurationData.ConfigurationOption,
					cableConfigurationData.BushingCableConnectorType,
					cableConfigurationData.FirstExtensionConnectorType);
			case ArticleAtConnectionType.FirstExtensionCable:
				var basicCable = _driveCliqDbAdapter.GetDriveCliqCableByOrderNumber(cableConfigurationData.BasicCableOrderNumber);
				return _driveCliqConnectorHandler.GetDriveCliqConnectorsForFirstExtensionCable(
					endpointConfigurationData.MotorEndDeviceId, endpointConfigurationData.MotorEndPort,
					cableConfigurationData.ConfigurationOption,
					cableConfigurationData.BushingCableConnectorType,
					cableConfigurationData.FirstExtensionConnectorType,
					cableConfigurationData.SecondExtensionConnectorType, basicCable?.MotorEndConnector);
			case ArticleAtConnectionType.SecondExtensionCable:
				var firstExtensionCable = _driveCliqDbAdapter.GetDriveCliqCableByOrderNumber(cableConfigurationData.FirstExtensionCableOrderNumber);
				return _driveCliqConnectorHandler.GetDriveCliqConnectorsForSecondExtensionCable(
					endpointConfigurationData.MotorEndDeviceId, endpointConfigurationData.MotorEndPort,
					cableConfigurationData.ConfigurationOption,
					cableConfigurationData.SecondExtensionConnectorType, firstExtensionCable?.MotorEndConnector);
		}

		return (new List<DriveCliqConnector>(), new List<DriveCliqConnector>());
	}

	/// <summary>
	/// Connection types other than the three cable positions change nothing and raise no event.
	/// </summary>
	private void ClearAvailableCables(ArticleAtConnectionType connectionType)
	{
		switch (connectionType)
		{
			case ArticleAtConnectionType.BasicCable:
				AvailableBasicCables.Clear();
				BasicCablesHaveChanged?.Invoke(this, EventArgs.Empty);
				break;
			case ArticleAtConnectionType.FirstExtensionCable:
				Available1StExtensionCables.Clear();
				FirstExtensionCablesHaveChanged?.Invoke(this, EventArgs.Empty);
				break;
			case ArticleAtConnectionType.SecondExtensionCable:
				Available2NdExtensionCables.Clear();
				SecondExtensionCablesHaveChanged?.Invoke(this, EventArgs.Empty);
				break;
		}
	}

	/// <summary>
	/// The article type in the event arguments picks which of the three lists is rebuilt from the
	/// sender's result and which change event is raised. A missing type is ignored.
	/// </summary>
	private void OnGetDriveCliqCableResultChanged(object sender, DriveCliqConnectionConfiguratorEventArgs eventArgs)
	{
		if (eventArgs?.ArticleType == null)
		{
			return;
		}

		switch (eventArgs.ArticleType)
		{
			case ArticleAtConnectionType.BasicCable:
			// Bundled basic cables come in the basic cable's result (246's QueryDQCablesByConfig), so
			// they share its list.
				// A sender of another strategy type gives a null result, which GetResults turns
				// into an empty list.
				AvailableBasicCables = GetResults((sender as GetDriveCliqConfigCableControllerStrategy)?.GetResultByType(eventArgs.ArticleType.Value));
				BasicCablesHaveChanged?.Invoke(this, EventArgs.Empty);
				break;
			case ArticleAtConnectionType.FirstExtensionCable:
				Available1StExtensionCables = GetResults((sender as GetDriveCliqConfigCableControllerStrategy)?.GetResultByType(eventArgs.ArticleType.Value));
				FirstExtensionCablesHaveChanged?.Invoke(this, EventArgs.Empty);
				break;
			case ArticleAtConnectionType.SecondExtensionCable:
				Available2NdExtensionCables = GetResults((sender as GetDriveCliqConfigCableControllerStrategy)?.GetResultByType(eventArgs.ArticleType.Value));
				SecondExtensionCablesHaveChanged?.Invoke(this, EventArgs.Empty);
				break;
		}
	}

	/// <summary>
	/// Duplicate cables, as decided by DriveCliqCable equality, keep the length of their first
	/// occurrence. For example, items (A, 2.0), (A, 5.0), (B, 3.0) give {A: 2.0, B: 3.0}. A null
	/// result or a null cable list gives an empty dictionary.
	/// </summary>
	private static Dictionary<DriveCliqCable, double> GetResults(Shared.DQ.ApplicationServices.SS_GetDriveCliqCableByConfig.GetDriveCliqCableByConfigResult serviceResult)
	{
		var results = new Dictionary<DriveCliqCable, double>();

		if (serviceResult?.Cables == null)
		{
			return results;
		}

		foreach (var resultItem in serviceResult.Cables)
		{
			if (!results.ContainsKey(resultItem.Cable))
			{
				results.Add(resultItem.Cable, resultItem.Length);
			}
		}

		return results;
	}
}
