/*
 * Presents one control-unit device of the project graph: it tracks which axes (groups) and line
 * modules (devices) are tied to the unit through logical connections, and keeps each connection's
 * property container through persistence mappers. It also keeps validation states, validation
 * flags and values, utilization and configuration-engine results in session storage keyed by the
 * device. Graph-changing public methods either take an IGraph from the caller (the "InTransaction"
 * methods) or wrap their work in a SizerCommand, often by calling the transaction variant inside
 * it. Reads outside a transaction go through read-only persistence built once in the constructor.
 * CPU-dependent function modules and axis types come from the database adapter, keyed by the
 * stored internal control-unit id.
 */
using Shared.CE.PlugIn.Types.Article;
using Desktop.CE.PlugIn.Types.Article;
using Desktop.CE.PlugIn.Types.ControlUnit.BrokerManagers;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Article;
using Desktop.Common.PlugIn.Types.ProductAdapter;
using Desktop.DQ.PlugIn.Types;
using Cyravex.Plugin;
using Cyravex.Plugin.UI;
using Newtonsoft.Json;
using Shared.CE.ApplicationServices.VS_AxisFrequencyLimitValidation;
using Shared.CE.DomainModel;
using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.CE.DomainModel.TerminalModules;
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.DomainServices.Interfaces.Providers;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.ControlUnit.Persistence;
using Shared.CE.Infrastructure.Interfaces;
using Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels;
using Shared.CE.Infrastructure.Interfaces.ProjectNavigation;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainModel.Commons.Validation;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.PropertyNames;
using Shared.Common.Infrastructure.PropertyNames.ControlUnit;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.ObjectManager;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.ProductAdapter;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.PlugIn.Article;
using Shared.Common.PlugIn.Extensions;
using Shared.Common.PlugIn.SerializationHelper;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.FrequencyConverter.Extensions;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.CE.PlugIn.Types.ControlUnit
{
	/// <summary>
	/// Every field is readonly and set once in the constructor. The values this adapter reports are
	/// read each time from the graph or from session storage.
	/// </summary>
	public sealed class ControlUnitAdapter : IControlUnitAdapter
	{
		/// <summary>
		/// Session storage from the backend services. Validation states, flags, values,
		/// utilization, expander states and configuration-engine results are all stored in it under
		/// _device.
		/// </summary>
		private readonly IPersistentStorage _storage;
		private readonly IReadOnlyDevice _device;

		/// <summary>
		/// Wraps this device's id. It is the source end of both connection wrappers and the key for
		/// every control-unit persistence read and write.
		/// </summary>
		private readonly SizerControlUnit _sizerControlUnit;

		/// <summary>
		/// Read-only persistence over the project graph, used by the getters. Writes instead build
		/// a fresh ControlUnitLogicalConnectionPersistence or ControlUnitPersistence over the graph
		/// of the running transaction.
		/// </summary>
		private readonly ReadOnlyControlUnitPersistence _controlUnitPersistence;
		private readonly ReadOnlyControlUnitLogicalConnectionPersistence _controlUnitLcPersistence;

		private readonly IDBAdapterForControlElectronics _dbAdapter;
		private readonly IReadOnlyControlElectronicsGroup _controlElectronicsGroupAdapter;
		private readonly IControlUnitAssignmentHelper _controlUnitAssignmentHelper;
		private readonly IFunctionModuleContainerFactory _functionModuleContainerFactory;
		private readonly IGraphChangeDispatcher _graphChangeDispatcher;
		private readonly ITerminalModuleProvider _terminalModuleProvider;
		private readonly IFeatureToggleState _featureToggleState;

		/// <summary>
		/// Axis connections target a SizerGroup and line-module connections target a SizerDevice.
		/// Reassign and unassign treat an item id as a line module when a line-module connection
		/// exists for it, and as an axis otherwise.
		/// </summary>
		private readonly SizerLogicalConnectionWrapper _axisConnections;
		private readonly SizerLogicalConnectionWrapper _lineModuleConnections;

		/// <summary>
		/// Maps each validation type to the storage names of its flags. It is used both when
		/// writing flags and when building the Remove changes that clear them.
		/// </summary>
		private readonly ControlUnitValidationFlagsStorageNameProvider _validationFlagsStorageNameProvider;

		/// <summary>
		/// Built from the device id and the project graph; GetProduct returns this same instance on
		/// every call.
		/// </summary>
		private readonly Product _productAdapter;

		public string Name => _device.GetName();

		/// <summary>
		/// Joins the device's group and its name into the path string shown for the project.
		/// </summary>
		public string ProjectRepresentationPath => ProjectPathHelper.GetProjectPathAsString(_device.GetGroup(), Name);

		public string Id => _device.Id;

		/// <summary>
		/// Falls back to an empty string when the device has no group.
		/// </summary>
		public string ParentId => _device.GetGroup()?.Id ?? string.Empty;

		public IDriveCliqAdapter DriveCliq { get; }

		IReadOnlyDriveCliqAdapter IReadonlyControlUnitAdapter.DriveCliq => DriveCliq;

		public IBrokerStateManager<CrossControlUnitValidationData> CrossControlUnitValidator { get; }

		IReadOnlyBrokerStateManager<CrossControlUnitValidationData> IReadonlyControlUnitAdapter.CrossControlUnitValidator => CrossControlUnitValidator;

		public ControlUnitAdapter(IReadOnlyDevice device, IBackendServiceContainer tstServices, IDBAdapterForControlElectronics dbAdapter,
			IReadOnlyControlElectronicsGroup controlElectronicsGroupAdapter, IControlUnitAssignmentHelper controlUnitAssignmentHelper,
			IFunctionModuleContainerFactory functionModuleContainerFactory, IGraphChangeDispatcher graphChangeDispatcher, ITerminalModuleProvider terminalModuleProvider,
			IFeatureToggleState featureToggleState)
		{
			var currentProject = tstServices?.Graph;

			_device = device;

			_storage = tstServices?.SessionStorage;
			// The wrapper is created before the connection wrappers below, which take it as their
			// source.
			_sizerControlUnit = new SizerControlUnit(_device.Id);

			// One property persistence is shared by both read-only persistences, so unit data and
			// connection data are read from the same graph.
			var propertyPersistence = currentProject.ToPropertyPersistence();

			_controlUnitPersistence = new ReadOnlyControlUnitPersistence(propertyPersistence, featureToggleState);
			_controlUnitLcPersistence = new ReadOnlyControlUnitLogicalConnectionPersistence(propertyPersistence);

			_dbAdapter = dbAdapter;
			_controlElectronicsGroupAdapter = controlElectronicsGroupAdapter;
			_controlUnitAssignmentHelper = controlUnitAssignmentHelper;
			_functionModuleContainerFactory = functionModuleContainerFactory;
			_graphChangeDispatcher = graphChangeDispatcher;
			_terminalModuleProvider = terminalModuleProvider;
			_featureToggleState = featureToggleState;

			_productAdapter = new Product(device?.Id, currentProject);

			// Both wrappers share this navigation and the same source. They differ only by
			// connection guid, so each one sees only its own kind of connection.
			var logicalConnectionNavigation = currentProject.ToLogicalConnectionNavigation();
			_axisConnections = new SizerLogicalConnectionWrapper(logicalConnectionNavigation,
				_sizerControlUnit, LogicalConnectionGuids.ControlUnitAxisConnection);

			_lineModuleConnections = new SizerLogicalConnectionWrapper(logicalConnectionNavigation,
				_sizerControlUnit, LogicalConnectionGuids.ControlUnitLineModuleConnection);

			// The DriveCliq adapter shares this adapter's storage and dispatcher and is fixed to
			// the multi-axis topology.
			DriveCliq = new DriveCliqAdapter(_device, _storage, TopologyType.MultiAxis, _graphChangeDispatcher);
			// The cross-unit validator keeps its state and result under the two storage names set
			// in this initializer.
			CrossControlUnitValidator = new ValidateCrossControlUnitBrokerStateManager(_storage, device) {
				State = ControlUnitStoragePropertyNames.CrossControlUnitValidationState,
				Result = ControlUnitStoragePropertyNames.CrossControlUnitValidationResult
			};

			_validationFlagsStorageNameProvider = new ControlUnitValidationFlagsStorageNameProvider();
		}

		/// <summary>
		/// Connects each container's item to this unit and writes the container's persisted form
		/// onto the new connection in the Connect callback. Containers that are neither axis nor
		/// line-module containers are skipped. A null list throws, but graph is not checked.
		/// </summary>
		public void AssignPropertyContainerInTransaction(IGraph graph, IEnumerable<PropertyContainer> containers)
		{
			ArgumentNullException.ThrowIfNull(containers);

			foreach (var container in containers)
			{
				if (container is AxisPropertyContainer axis)
				{
					_axisConnections.Connect(graph.ToObjectManager(), new SizerGroup(axis.ItemId), lc =>
					{
						new ControlUnitLogicalConnectionPersistence(graph.ToPersistenceAccessor()).SetAxisProperties(lc, axis.ToPersisted());
					});
				}
				else if (container is LineModulePropertyContainer lineModule)
				{
					// The first-line-module flag must be set before Connect, because the callback
					// persists the container including that flag. It is set only when the unit has
					// no line-module connection at the time the container is handled.
					if (!_lineModuleConnections.HasConnections())
					{
						lineModule.IsFirstLineModuleOnCu = true;
					}

					_lineModuleConnections.Connect(graph.ToObjectManager(), new SizerDevice(lineModule.ItemId), lc =>
					{
						new ControlUnitLogicalConnectionPersistence(graph.ToPersistenceAccessor()).SetLineModuleProperties(lc, lineModule.ToPersisted());
					});
				}
			}
		}

		/// <summary>
		/// Reads the axis properties from the connection through the given graph's accessor, not
		/// the read-only persistence. The factory then rebuilds the function module list from the
		/// current one for this unit, the axis and the CNC software, and the result is written back
		/// to the same connection.
		/// </summary>
		public void UpdateFunctionModulesInTransaction(IGraph graph, string axisId, string cncSoftware)
		{
			_axisConnections.WriteIntoSingle(new SizerGroup(axisId), lc =>
			{
				var axisLcPersistence = new ControlUnitLogicalConnectionPersistence(graph.ToPersistenceAccessor());
				var wrapper = ControlUnitPersistenceMapper.ToDomain(axisLcPersistence.GetAxisProperties(lc));
				var newFms = _functionModuleContainerFactory.CreateFromCurrent(_device.Id, axisId, cncSoftware, wrapper.FunctionModules);
				wrapper.FunctionModules = newFms;
				axisLcPersistence.SetAxisProperties(lc, wrapper.ToPersisted());
			});
		}

		/// <summary>
		/// Both steps run in one command: the axis-type event is dispatched first, then the axis's
		/// function modules are rebuilt.
		/// </summary>
		public void SetAxisType(string axisId, AxisType axisType, string cncSoftware)
		{
			SizerCommand.CreateAndExecute("ID_ControlUnit_ChangeAxisType", graph =>
			{
				_graphChangeDispatcher.Dispatch(new AxisTypeChanged(graph, this, axisId, axisType, Id));
				UpdateFunctionModulesInTransaction(graph, axisId, cncSoftware);
			});
		}

		/// <summary>
		/// Wraps ReassignItemsInTransaction in its own command.
		/// </summary>
		public void ReassignItems(IEnumerable<string> itemIds, string controlUnitId, AxisType[] supportedAxisTypes, string cncSoftware)
		{
			SizerCommand.CreateAndExecute("ID_ControlUnitReassignAxis", graph =>
			{
				ReassignItemsInTransaction(graph, itemIds, controlUnitId, supportedAxisTypes, cncSoftware);
			});
		}

		/// <summary>
		/// A null list is a no-op. Distinct keeps a repeated id from being moved twice; the second
		/// move would find the item already detached and throw.
		/// </summary>
		public void ReassignItemsInTransaction(IGraph graph, IEnumerable<string> itemIds, string controlUnitId, AxisType[] supportedAxisTypes, string cncSoftware)
		{
			if (itemIds is null)
				return;

			foreach (var itemId in itemIds.Distinct())
			{
				// Any id without a line-module connection here goes to ReassignAxis, so an id
				// attached to neither kind throws there.
				if (_lineModuleConnections.IsExists(new SizerDevice(itemId)))
				{
					ReassignLineModule(itemId, controlUnitId, graph);
				}
				else
				{
					ReassignAxis(itemId, controlUnitId, supportedAxisTypes, graph, cncSoftware);
				}
			}
		}

		/// <summary>
		/// Reads the database id of the unit stored on the device through the read-only
		/// persistence.
		/// </summary>
		private int GetControlUnitInternalId(SizerDevice controlUnit)
		{
			return _controlUnitPersistence.GetControlUnitId(controlUnit);
		}

		/// <summary>
		/// Moves one axis: read its container (with ItemId taken from the connection target),
		/// detach it here, announce the reassignment, rebuild its function modules, then connect it
		/// to the target unit with the updated container.
		/// </summary>
		private void ReassignAxis(string itemId, string controlUnitId, AxisType[] supportedAxisTypes, IGraph graph, string cncSoftware)
		{
			SizerGroup source = new(itemId);

			AxisPropertyContainer apc = _axisConnections.ReadFromSingle(source, lc =>
			{
				var container = ControlUnitPersistenceMapper.ToDomain(_controlUnitLcPersistence.GetAxisProperties(lc));
				container.ItemId = lc.GetTarget().ObjectId;
				return container;
			});

			// The disconnect runs before the null check, so for an axis that is not attached the
			// exception is thrown only after the disconnect attempt.
			_axisConnections.Disconnect(graph.ToObjectManager(), source);

			if (apc == null)
			{
				throw new InvalidOperationException($"Axis(id: {itemId}) is not attached to the control unit(id: {_device.Id})");
			}

			// Sent before the new connection exists, with the axis types the caller passes as
			// supported.
			_graphChangeDispatcher.Dispatch(new AxisReassignedToControlUnit(graph, itemId, supportedAxisTypes));

			var newFms = _functionModuleContainerFactory.CreateFromCurrent(_device.Id, itemId, cncSoftware, apc.FunctionModules);
			apc.FunctionModules = newFms;

			var logicalConnectionNavigation = graph.ToLogicalConnectionNavigation();

			// A new wrapper is built with the target unit as source. The target may be this unit
			// itself, as in ChangeControlUnitType, which detaches the axis and reconnects it here.
			var connections = new SizerLogicalConnectionWrapper(logicalConnectionNavigation, new SizerDevice(controlUnitId), LogicalConnectionGuids.ControlUnitAxisConnection);
			connections.Connect(graph.ToObjectManager(), source, lc =>
			{
				new ControlUnitLogicalConnectionPersistence(graph.ToPersistenceAccessor()).SetAxisProperties(lc, apc.ToPersisted());
			});
		}

		/// <summary>
		/// Same sequence as ReassignAxis, but with no event and no function-module rebuild. The
		/// line-module properties move to the target unit unchanged.
		/// </summary>
		private void ReassignLineModule(string itemId, string controlUnitId, IGraph graph)
		{
			SizerDevice source = new(itemId);

			LineModulePropertyContainer propertyContainer = _lineModuleConnections.ReadFromSingle(source, lc =>
			{
				var container = ControlUnitPersistenceMapper.ToDomain(_controlUnitLcPersistence.GetLineModuleProperties(lc));
				container.ItemId = lc.GetTarget().ObjectId;
				return container;
			});

			_lineModuleConnections.Disconnect(graph.ToObjectManager(), source);
			if (propertyContainer == null)
			{
				throw new InvalidOperationException($"Line module(id: {itemId}) is not attached to the control unit(id: {_device.Id})");
			}

			var logicalConnectionNavigation = graph.ToLogicalConnectionNavigation();

			var connections = new SizerLogicalConnectionWrapper(logicalConnectionNavigation, new SizerDevice(controlUnitId), LogicalConnectionGuids.ControlUnitLineModuleConnection);
			connections.Connect(graph.ToObjectManager(), source, lc =>
			{
				new ControlUnitLogicalConnectionPersistence(graph.ToPersistenceAccessor()).SetLineModuleProperties(lc, propertyContainer.ToPersisted());
			});
		}

		/// <summary>
		/// Unlike ReassignItemsInTransaction, a null list throws, duplicates are not removed, and
		/// no item is checked for being attached before it is disconnected.
		/// </summary>
		public void UnAssignPropertyContainerInTransaction(IGraph graph, IEnumerable<string> itemIds)
		{
			if (itemIds is null)
				throw new ArgumentNullException(nameof(itemIds));

			// One object manager is created from the graph and reused for every disconnect in the
			// loop.
			var objectManager = graph.ToObjectManager();
			foreach (var itemId in itemIds)
			{
				if (_lineModuleConnections.IsExists(new SizerDevice(itemId)))
				{
					_lineModuleConnections.Disconnect(objectManager, new SizerDevice(itemId));
				}
				else
				{
					_axisConnections.Disconnect(objectManager, new SizerGroup(itemId));
				}
			}
		}

		public IEnumerable<AxisPropertyContainer> GetAxisPropertyContainers()
		{
			// Returns an empty array when there are no connections. Otherwise each container gets
			// its ItemId from the connection's target object rather than from the stored
			// properties.
			return _axisConnections.HasConnections()
				? _axisConnections.ReadFromAll(connections =>
					connections.Select(lc =>
					{
						var wrapper = ControlUnitPersistenceMapper.ToDomain(_controlUnitLcPersistence.GetAxisProperties(lc));
						wrapper.ItemId = lc.GetTarget().ObjectId;
						return wrapper;
					}))
				: Array.Empty<AxisPropertyContainer>();
		}

		/// <summary>
		/// Returns null when the axis is not connected to this unit, instead of letting
		/// ReadFromSingle handle a missing connection.
		/// </summary>
		public AxisPropertyContainer GetAxisProperties(string axisId)
		{
			var sizerGroup = new SizerGroup(axisId);
			if (!_axisConnections.IsExists(sizerGroup))
				return null;

			return _axisConnections.ReadFromSingle(sizerGroup, lc =>
			{
				var container = ControlUnitPersistenceMapper.ToDomain(_controlUnitLcPersistence.GetAxisProperties(lc));
				container.ItemId = lc.GetTarget().ObjectId;
				return container;
			});
		}

		/// <summary>
		/// Inside one command, it dispatches the control-mode event, applies any updated articles,
		/// then rebuilds function modules and writes the container. The caller's container is
		/// changed in place: its FunctionModules are replaced by the factory's list.
		/// </summary>
		public void SaveAxisProperties(ControlUnitData controlUnitData, ControlMode controlMode, AxisPropertyContainer propertyContainer, string cncSoftware, IReadOnlyList<UpdatedDeviceArticles> updatedDeviceArticles)
		{
			if (propertyContainer is null)
				throw new ArgumentNullException(nameof(propertyContainer));

			SizerCommand.CreateAndExecute("ID_ControlUnitAssignmentPropertyChanged", graph =>
			{
				_graphChangeDispatcher.Dispatch(new AxisControlModeChanged(graph, propertyContainer.ItemId, controlMode));

				// A null list skips the article update; a non-null list goes to
				// SetUpdatedArticlesInTransaction, which uses only its first entry.
				if (updatedDeviceArticles != null)
				{
					SetUpdatedArticlesInTransaction(graph, controlUnitData, updatedDeviceArticles, cncSoftware);
				}

				_axisConnections.WriteIntoSingle(new SizerGroup(propertyContainer.ItemId), lc =>
				{
					var newFms = _functionModuleContainerFactory.CreateFromCurrent(_device.Id, propertyContainer.ItemId, cncSoftware, propertyContainer.FunctionModules);
					propertyContainer.FunctionModules = newFms;
					new ControlUnitLogicalConnectionPersistence(graph.ToPersistenceAccessor()).SetAxisProperties(lc, propertyContainer.ToPersisted());
				});
			});
		}

		/// <summary>
		/// Same reading pattern as GetAxisPropertyContainers, applied to line-module connections.
		/// </summary>
		public IEnumerable<LineModulePropertyContainer> GetLineModulePropertyContainers()
		{
			return _lineModuleConnections.HasConnections()
				? _lineModuleConnections.ReadFromAll(connections =>
					connections.Select(lc =>
					{
						var wrapper = ControlUnitPersistenceMapper.ToDomain(_controlUnitLcPersistence.GetLineModuleProperties(lc));
						wrapper.ItemId = lc.GetTarget().ObjectId;
						return wrapper;
					}))
				: Array.Empty<LineModulePropertyContainer>();
		}

		/// <summary>
		/// When no state is stored, or it was deleted, this reads as Done.
		/// </summary>
		public ValidationState GetValidationState()
		{
			return GetValidationStateByStoragePropertyName(ControlUnitStoragePropertyNames.ValidationState);
		}

		public void SaveValidationState(ValidationState validationState)
		{
			SaveValidationStateByStoragePropertyName(ControlUnitStoragePropertyNames.ValidationState, validationState);
		}

		/// <summary>
		/// Null means no utilization was stored. A stored value is returned as is.
		/// </summary>
		public double? GetUtilization()
		{
			if (_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.Utilization, out double utilization))
				return utilization;
			return null;
		}

		/// <summary>
		/// The TryGetValue result is ignored; the out value is returned whether or not a licence
		/// flag was stored.
		/// </summary>
		public bool HasPerformanceLicence()
		{
			_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.HasPerformanceLicence, out bool hasPerformanceLicence);
			return hasPerformanceLicence;
		}

		/// <summary>
		/// Values are written in one batch and flags in a second. Utilization is added even when
		/// null. The configuration-engine status and message are added only when hasConfig is true,
		/// and configurationStatus is read only then. Each validation-values object is added as
		/// JSON only when its data is non-null.
		/// </summary>
		public void SaveValidationResult(AssignmentValidationData assignmentValidationData, TerminalModuleValidationData terminalModuleValidationData, CoupledDrivesValidationData coupledDrivesValidationData, double? utilization, bool hasConfig, IConfigurationStatus configurationStatus)
		{
			var builder = new PersistentStorageChangeListBuilder(_device);

			builder.Add(key: ControlUnitStoragePropertyNames.Utilization, value: utilization);
			if (hasConfig)
			{
				builder.Add(CommonStoragePropertyNames.ConfigurationEngineStatus, value: (int)configurationStatus.ResultStatus.State)
					   .Add(CommonStoragePropertyNames.ConfigurationEngineStatusMessage, value: configurationStatus.ResultStatus.Message);
			}

			IReadOnlyList<PersistentStorageChange> changes;

			if (assignmentValidationData != null)
			{
				string assignmentValues = JsonConvert.SerializeObject(assignmentValidationData.Values);
				builder.Add(key: ControlUnitStoragePropertyNames.AssignmentValidationValues, value: assignmentValues);
			}

			if (terminalModuleValidationData is not null)
			{
				string terminalModuleValues = JsonConvert.SerializeObject(terminalModuleValidationData.Values);
				builder.Add(ControlUnitStoragePropertyNames.TerminalModuleValidationValues, terminalModuleValues);
			}

			if (coupledDrivesValidationData != null)
			{
				string coupledDrivesValidationValues = JsonConvert.SerializeObject(coupledDrivesValidationData.Values);
				builder.Add(key: ControlUnitStoragePropertyNames.CoupledDrivesValidationValues, value: coupledDrivesValidationValues);
			}

			changes = builder.Build();
			_storage.MakeBatchChanges(changes);

			// Flags of missing data are passed on as null to the visitor-based save.
			SaveFlagBasedValidationResult(assignmentValidationData?.Flags, terminalModuleValidationData?.Flags, coupledDrivesValidationData?.Flags);
		}

		/// <summary>
		/// Clears the assignment, terminal-module and coupled-drives flags, the utilization and the
		/// three values JSONs in one batch. Validation states and configuration-engine results are
		/// left untouched.
		/// </summary>
		public void DeleteValidationResults()
		{
			var changes = new List<PersistentStorageChange>();
			changes.AddRange(GetFlagBasedValidationResult(ValidationType.Assignment));
			changes.AddRange(GetFlagBasedValidationResult(ValidationType.TerminalModule));
			changes.AddRange(GetFlagBasedValidationResult(ValidationType.CoupledDrives));

			changes.Add(PersistentStorageChange.Remove(_device, ControlUnitStoragePropertyNames.Utilization));
			changes.Add(PersistentStorageChange.Remove(_device, ControlUnitStoragePropertyNames.AssignmentValidationValues));
			changes.Add(PersistentStorageChange.Remove(_device, ControlUnitStoragePropertyNames.TerminalModuleValidationValues));
			changes.Add(PersistentStorageChange.Remove(_device, ControlUnitStoragePropertyNames.CoupledDrivesValidationValues));
			_storage.MakeBatchChanges(changes);
		}

		public void DeleteValidationState()
		{
			DeleteValidationStateByStoragePropertyName(ControlUnitStoragePropertyNames.ValidationState);
		}

		/// <summary>
		/// Each missing flag reads as the TryGetValue out value. When no values JSON is stored, an
		/// empty values object is returned instead of null.
		/// </summary>
		public TerminalModuleValidationData GetTerminalModuleValidationData()
		{
			_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.InvalidTerminalModuleError, out bool invalidTerminalModuleError);
			_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.Unsupported828dCombiTerminalModuleError, out bool unsupported828dCombiTerminalModuleError);

			var flags = new TerminalModuleValidationFlags {
				InvalidTerminalModuleError = invalidTerminalModuleError,
				Unsupported828dCombiTerminalModuleError = unsupported828dCombiTerminalModuleError
			};

			var values = new TerminalModuleValidationValues();
			if (_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.TerminalModuleValidationValues, out string deviceCountJson))
				values = JsonConvert.DeserializeObject<TerminalModuleValidationValues>(deviceCountJson);

			return new TerminalModuleValidationData {
				Flags = flags,
				Values = values
			};
		}

		/// <summary>
		/// Flags come from the fifteen separate keys read in GetAssignmentValidationFlags. The
		/// values come from a single JSON entry, with an empty object when none is stored.
		/// </summary>
		public AssignmentValidationData GetAssignmentValidationData()
		{
			var flags = GetAssignmentValidationFlags();

			var values = new AssignmentValidationValues();
			if (_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.AssignmentValidationValues, out string deviceCountJson))
				values = JsonConvert.DeserializeObject<AssignmentValidationValues>(deviceCountJson);

			return new AssignmentValidationData {
				Flags = flags,
				Values = values
			};
		}

		/// <summary>
		/// Built like GetAssignmentValidationData, from two flag keys and one JSON entry.
		/// </summary>
		public CoupledDrivesValidationData GetCoupledDrivesValidationData()
		{
			var flags = GetCoupledDrivesValidationFlags();

			var values = new CoupledDrivesValidationValues();
			if (_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.CoupledDrivesValidationValues, out string coupledDrivesValuesJson))
				values = JsonConvert.DeserializeObject<CoupledDrivesValidationValues>(coupledDrivesValuesJson);

			return new CoupledDrivesValidationData {
				Flags = flags,
				Values = values
			};
		}

		/// <summary>
		/// Each flag has its own storage key, and each TryGetValue result is ignored.
		/// </summary>
		private AssignmentValidationFlags GetAssignmentValidationFlags()
		{
			_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.VectorXORServoError, out bool vectorXORServoError);
			_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.MixedModeWithXxlowError, out bool mixedModeWithXxlowError);
			_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.MaxLineModuleCountExceededError, out bool maxLineModuleCountExceededError);
			_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.MaxEncoderCountError, out bool maxEncoderCountError);
			_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.SingleAxisWithoutCUAError, out bool singleAxisWithoutCUAError);
			_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.DmmPerformanceCombinationError, out bool dmmPerformanceCombinationError);
			_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.NotDriveCliqCompatibleLineModuleError, out bool notDriveCliqCompatibleLineModuleError);
			_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.OutOfScopeError, out bool outOfScopeError);
			_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.CombiNotSupportedError, out bool combiNotSupportedError);
			_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.MaxCombiParticipantsExceededError, out bool maxCombiParticipantsExceededError);
			_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.CombiExpansionPulseFrequencyLimitError, out bool combiExpansionPulseFrequencyLimitError);
			_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.MaxHighPerformanceAxisPerCUExceededError, out bool maxHighPerformanceAxisPerCUExceededError);
			_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.Combi828DMaxDQHubCountExceededError, out bool combi828DMaxDQHubCountExceededError);
			_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.ParallelLineModuleSinumerikSupportError, out bool parallelLineModuleSinumerikSupportError);
			_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.IncompatibleConverterError, out bool incompatibleConverterError);

			return new AssignmentValidationFlags {
				VectorXORServoError = vectorXORServoError,
				MixedModeWithXxlowError = mixedModeWithXxlowError,
				MaxLineModuleCountExceededError = maxLineModuleCountExceededError,
				MaxEncoderCountError = maxEncoderCountError,
				SingleAxisWithoutCUAError = singleAxisWithoutCUAError,
				DmmPerformanceCombinationError = dmmPerformanceCombinationError,
				NotDriveCliqCompatibleLineModuleError = notDriveCliqCompatibleLineModuleError,
				OutOfScopeError = outOfScopeError,
				CombiNotSupportedError = combiNotSupportedError,
				MaxCombiParticipantsExceededError = maxCombiParticipantsExceededError,
				CombiExpansionPulseFrequencyLimitError = combiExpansionPulseFrequencyLimitError,
				MaxHighPerformanceAxisPerCUExceededError = maxHighPerformanceAxisPerCUExceededError,
				Combi828DMaxDQHubCountExceededError = combi828DMaxDQHubCountExceededError,
				ParallelLineModuleSinumerikSupportError = parallelLineModuleSinumerikSupportError,
				IncompatibleConverterError = incompatibleConverterError
			};
		}

		/// <summary>
		/// Reads the two coupled-drives flags; a key that is not stored gives the TryGetValue out
		/// value.
		/// </summary>
		private CoupledDrivesValidationFlags GetCoupledDrivesValidationFlags()
		{
			_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.CoupledDrivesCountLimitWarning, out bool coupledDrivesCountLimitWarning);
			_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.GantryUnsupportedAxisTypeError, out bool gantryUnsupportedAxisTypeError);

			var flags = new CoupledDrivesValidationFlags {
				CoupledDrivesCountLimitWarning = coupledDrivesCountLimitWarning,
				GantryUnsupportedAxisTypeError = gantryUnsupportedAxisTypeError,
			};
			return flags;
		}

		public ValidationState GetAxisDriveTypeValidationState()
		{
			return GetValidationStateByStoragePropertyName(ControlUnitStoragePropertyNames.AxisDriveTypeValidationState);
		}

		/// <summary>
		/// A state that was never stored, or was deleted, reads as Done.
		/// </summary>
		private ValidationState GetValidationStateByStoragePropertyName(string storagePropertyName)
		{
			if (_storage.TryGetValue(_device, storagePropertyName, out ValidationState validationState))
				return validationState;

			return ValidationState.Done;
		}

		/// <summary>
		/// Writes only when the new state differs from what is read now, and stores it as an int.
		/// Because a missing state reads as Done, saving Done when nothing is stored writes
		/// nothing.
		/// </summary>
		private void SaveValidationStateByStoragePropertyName(string storagePropertyName, ValidationState validationState)
		{
			if (validationState != GetValidationStateByStoragePropertyName(storagePropertyName))
				_storage.SetValue(_device, storagePropertyName, (int)validationState);
		}

		/// <summary>
		/// After removal, GetValidationStateByStoragePropertyName reads Done again for this name.
		/// </summary>
		private void DeleteValidationStateByStoragePropertyName(string storagePropertyName)
		{
			_storage.Remove(_device, storagePropertyName);
		}

		/// <summary>
		/// The visitor collects storage changes for each flags object, using the name provider for
		/// keys. The collected changes are then applied in one batch.
		/// </summary>
		private void SaveFlagBasedValidationResult(params ValidationFlagsBase[] validationFlags)
		{
			var visitor = new StorageChangeVisitor(_device, _validationFlagsStorageNameProvider);

			foreach (ValidationFlagsBase validationFlag in validationFlags)
				visitor.Visit(validationFlag);

			_storage.MakeBatchChanges(visitor.StorageChanges);
		}

		/// <summary>
		/// Turns each flag storage name of the type into a Remove change for this device. The
		/// Select is deferred and is enumerated by whoever consumes the changes.
		/// </summary>
		private IEnumerable<PersistentStorageChange> GetFlagBasedValidationResult(ValidationType validationType)
		{
			return _validationFlagsStorageNameProvider.GetNames(validationType).Select(propertyName => PersistentStorageChange.Remove(_device, propertyName));
		}

		/// <summary>
		/// Passes the two extra names to ArticleConfig, which GetOrderNumbersForConfiguration does
		/// not. The config is restored from the device before its articles are listed.
		/// </summary>
		public IEnumerable<ArticleWithQuantity> GetArticles()
		{
			var articleConfig = new ArticleConfig("ControlUnit", ["AdditionalConfiguration", "TerminalModule"]);
			articleConfig.Restore(_device);
			return articleConfig.GetArticles();
		}

		/// <summary>
		/// Splits the stored articles: the primary product's order number becomes the primary
		/// number, and additional products are listed with their quantities; other types are
		/// dropped. If several primaries exist the last one wins; with none, the primary is null.
		/// </summary>
		public IOrderNumbers GetOrderNumbersForConfiguration()
		{
			var articleConfig = new ArticleConfig("ControlUnit");
			articleConfig.Restore(_device);

			var articles = new List<IOrderNumberWithQuantity>();
			string primaryOrderNumber = null;
			foreach (var article in articleConfig.GetArticles())
			{
				switch (article.Type)
				{
					case ArticleType.PrimaryProduct:
						primaryOrderNumber = article.OrderNumber;
						break;

					case ArticleType.AdditionalProduct:
						articles.Add(new OrderNumberWithQuantity(null, null, article.OrderNumber, article.Quantity));
						break;

					default:
						break;
				}
			}

			return new OrderNumbers(primaryOrderNumber, articles, primaryOrderNumber);
		}

		/// <summary>
		/// Saves the configuration including its primary article.
		/// </summary>
		public void SaveConfiguration(IConfiguration configuration)
		{
			SaveConfigurationInternal(configuration, true);
		}

		/// <summary>
		/// Saves the configuration without its primary article.
		/// </summary>
		public void SaveConfigurationWithoutPrimary(IConfiguration configuration)
		{
			SaveConfigurationInternal(configuration, false);
		}

		/// <summary>
		/// A null configuration is a no-op. The new article store is diffed against the stored one,
		/// and the configuration-engine comparison is made before anything is written. Article
		/// changes and engine results are then written separately, each only when it changed.
		/// </summary>
		private void SaveConfigurationInternal(IConfiguration configuration, bool savePrimary)
		{
			if (configuration is null)
				return;

			var articleStore = ArticleSerializationHelper.CreateArticleConfig(configuration, "ControlUnit", savePrimary, null);

			var oldConfig = new ArticleConfig("ControlUnit");
			oldConfig.Restore(_device);
			oldConfig.CreateChanges(articleStore);

			#region Get old validation data

			string oldState = "";
			Dictionary<string, object> oldConsequence = new();

			// Recomputed whenever any stored status, message or consequence set is absent, or the
			// stored message or state differs from the new configuration. The last test compares
			// the serialized forms of the stored and new consequences by content.
			bool hasModifiedValidationFlags =
				!TryGetConfigEngineResultState(out var oldConfigureEngineResult) ||
				!TryGetConfigEngineResultMessage(out oldState) ||
				!TryGetConfigEngineConsequences(out oldConsequence) ||
				oldState != configuration.ResultStatus.Message ||
				oldConfigureEngineResult != configuration.ResultStatus.State ||
				ConfigDataSerializationHelper.SerializeConfigEngineConsequences(oldConsequence) != ConfigDataSerializationHelper.SerializeConfigEngineConsequences(configuration.ConfigConsequence?.PrimaryConsequenceDictionary);

			#endregion

			if (oldConfig.HasChanges)
			{
				// The command runs only when the article diff found changes. If no writer is
				// returned for the device, nothing is stored.
				new SizerCommand("ID_ChangedControlUnitOptions", graphAccessor =>
				{
					var device = graphAccessor.GetWriter(_device);

					if (device is null)
						return;

					oldConfig.StoreChanges(device);

				}).Execute();
			}

			if (hasModifiedValidationFlags)
			{
				// Message, status as int, and serialized consequences are written together, so the
				// next comparison sees a consistent set.
				var changes = new List<PersistentStorageChange>
				{
					PersistentStorageChange.SetValue(_device, CommonStoragePropertyNames.ConfigurationEngineStatusMessage, configuration.ResultStatus.Message),
					PersistentStorageChange.SetValue(_device, CommonStoragePropertyNames.ConfigurationEngineStatus, (int)configuration.ResultStatus.State),
					PersistentStorageChange.SetValue(_device, CommonStoragePropertyNames.ConfigurationEngineConsequences, ConfigDataSerializationHelper.SerializeConfigEngineConsequences(configuration.ConfigConsequence?.PrimaryConsequenceDictionary))
				};

				_storage.MakeBatchChanges(changes);
			}
		}

		private bool TryGetConfigEngineResultState(out ResultState state)
		{
			// Reads the stored configuration-engine status; false when none is stored.
			return _storage.TryGetValue(_device, CommonStoragePropertyNames.ConfigurationEngineStatus, out state);
		}

		private bool TryGetConfigEngineResultMessage(out string message)
		{
			return _storage.TryGetValue(_device, CommonStoragePropertyNames.ConfigurationEngineStatusMessage, out message);
		}

		/// <summary>
		/// The out dictionary is always set, to an empty one first. It is replaced by the
		/// deserialized consequences only when a JSON entry is stored.
		/// </summary>
		private bool TryGetConfigEngineConsequences(out Dictionary<string, object> configConsequences)
		{
			configConsequences = new Dictionary<string, object>();
			if (_storage.TryGetValue(_device, CommonStoragePropertyNames.ConfigurationEngineConsequences, out string consequencesJson))
			{
				configConsequences = (Dictionary<string, object>)ConfigDataSerializationHelper.DeserializeConfigEngineConsequences(consequencesJson);
				return true;
			}
			return false;
		}

		public IReadOnlyProduct GetProduct()
		{
			return _productAdapter;
		}

		/// <summary>
		/// Same rule as the other validation states: written only when it differs from the stored
		/// one, with missing read as Done.
		/// </summary>
		public void SaveSafetyLicenceValidationState(ValidationState validationState)
		{
			SaveValidationStateByStoragePropertyName(ControlUnitStoragePropertyNames.SafetyLicenceValidationState, validationState);
		}

		public void DeleteSafetyLicenceValidationState()
		{
			DeleteValidationStateByStoragePropertyName(ControlUnitStoragePropertyNames.SafetyLicenceValidationState);
		}

		public void SaveSafetyLicenceValidationResult(SafetyLicenceValidationFlags safetyLicenceValidationFlags)
		{
			SaveFlagBasedValidationResult(safetyLicenceValidationFlags);
		}

		/// <summary>
		/// Removes every stored safety-licence flag in one batch.
		/// </summary>
		public void DeleteSafetyLicenceValidationResult()
		{
			_storage.MakeBatchChanges(GetFlagBasedValidationResult(ValidationType.SafetyLicence));
		}


		public void SaveAxisFrequencyLimitValidationState(ValidationState validationState)
		{
			SaveValidationStateByStoragePropertyName(ControlUnitStoragePropertyNames.AxisFrequencyLimitValidationState, validationState);
		}

		/// <summary>
		/// Compares against the stored result with the default equality comparer and skips the
		/// write when they are equal, including when both are null.
		/// </summary>
		public void SaveAxisFrequencyLimitValidationResult(AxisFrequencyLimitValidationResult result)
		{
			AxisFrequencyLimitValidationResult current = GetAxisFrequencyLimitValidationResult();

			if (EqualityComparer<AxisFrequencyLimitValidationResult>.Default.Equals(current, result)) return;

			_storage.SetValue(_device, ControlUnitStoragePropertyNames.AxisFrequencyLimitValidationResult, result);
		}

		public void DeleteAxisFrequencyLimitValidationResult()
		{
			_storage.Remove(ControlUnitStoragePropertyNames.AxisFrequencyLimitValidationResult);
		}

		public void DeleteAxisFrequencyLimitValidationState()
		{
			DeleteValidationStateByStoragePropertyName(ControlUnitStoragePropertyNames.AxisFrequencyLimitValidationState);
		}

		/// <summary>
		/// Returns the TryGetValue out value, which is used both when a result is stored and when
		/// none is.
		/// </summary>
		public AxisFrequencyLimitValidationResult GetAxisFrequencyLimitValidationResult()
		{
			_storage.TryGetValue(_device, ControlUnitStoragePropertyNames.AxisFrequencyLimitValidationResult, out AxisFrequencyLimitValidationResult result);
			return result;
		}

		/// <summary>
		/// The new stores are built before the command. An order number is added as an
		/// additional-product article only when it is non-empty. Inside the command the stored
		/// config is restored and diffed. Only when there are changes are they stored and the ids
		/// returned by StoreChanges announced as new 24V terminal-module consumers.
		/// </summary>
		public void SaveTerminalModules(IList<TerminalModuleContainer> terminalModules)
		{
			var newConfig = terminalModules.Select(tm =>
			{
				var store = new ArticleStore("TerminalModule", tm.Id, new TerminalModuleProperties {
					Name = tm.Name,
					SubType = new SerializableEnumBase(tm.TerminalModuleType),
					PerformanceLevel = tm.PerformanceLevel,
					CreationTime = tm.CreationTime
				});

				if (!string.IsNullOrEmpty(tm.OrderNumber))
				{
					var articleWithProps = new ArticleWithProperties(tm.OrderNumber, ArticleType.AdditionalProduct);
					store.Articles.Add(articleWithProps);
				}

				return store;

			}).ToArray();

			SizerCommand.CreateAndExecute("ID_Command_SaveTerminalModules", graph =>
			{
				var config = new TerminalModuleConfig();
				config.Restore(_device);
				config.CreateChanges(newConfig);

				if (config.HasChanges)
				{
					var device = graph.GetWriter(_device);
					var terminalModuleConsumerIds = config.StoreChanges(device);

					_graphChangeDispatcher.Dispatch(new Ce24VConsumerCreated(graph, device, terminalModuleConsumerIds, ConsumerType.TerminalModule));
				}
			});
		}

		/// <summary>
		/// The order number is the first article's, or null when there is none. Performance level
		/// and creation time are copied only when the properties are TerminalModuleProperties.
		/// </summary>
		public IList<TerminalModuleContainer> GetTerminalModules()
		{
			var containers = new List<TerminalModuleContainer>();

			var config = new TerminalModuleConfig();
			config.Restore(_device);

			foreach (var store in config.Config)
			{
				var container = new TerminalModuleContainer {
					Id = store.Id,
					OrderNumber = store.Articles.Select(x => x.OrderNumber).FirstOrDefault(),
					Name = store.Properties.Name,
					TerminalModuleType = store.Properties.SubType.As<TerminalModule>().Value
				};

				if (store.Properties is TerminalModuleProperties props)
				{
					container.PerformanceLevel = props.PerformanceLevel;
					container.CreationTime = props.CreationTime;
				}

				containers.Add(container);
			}

			return containers;
		}

		/// <summary>
		/// Reads the whole expander dictionary (or starts an empty one), inserts or overwrites the
		/// key, and writes the whole dictionary back. Example: {"a": true} with key "a" and false
		/// becomes {"a": false}.
		/// </summary>
		public void StoreExpanderState(string key, bool state)
		{
			if (!_storage.TryGetValue(_device, CommonStoragePropertyNames.ConfigurationExpanderState, out Dictionary<string, bool> dict))
				dict = new Dictionary<string, bool>();
			if (!dict.TryAdd(key, state))
				dict[key] = state;

			_storage.SetValue(_device, CommonStoragePropertyNames.ConfigurationExpanderState, dict);
		}

		/// <summary>
		/// Returns false when no dictionary is stored or the key is missing.
		/// </summary>
		public bool GetExpanderState(string key)
		{
			if (_storage.TryGetValue(_device, CommonStoragePropertyNames.ConfigurationExpanderState, out Dictionary<string, bool> dict))
			{
				if (dict.TryGetValue(key, out bool state))
				{
					return state;
				}
			}
			return false;
		}

		/// <summary>
		/// Reads the unit id stored on this device, which the database lookups below use as their
		/// key.
		/// </summary>
		public int GetSelectedControlUnitId()
		{
			return GetControlUnitInternalId(_sizerControlUnit);
		}

		/// <summary>
		/// A non-positive id returns an empty list without querying the database. Otherwise the CPU
		/// series assigned for the CNC software picks the CPU-dependent data, and a null result
		/// also gives an empty list.
		/// </summary>
		private IList<FunctionModule> GetFunctionModulesByControlUnitId(AxisType? axisType, int controlUnitId, string cncSoftware)
		{
			var defaultFm = new List<FunctionModule>();

			if (controlUnitId <= 0)
				return defaultFm;

			int? assignedCpuId = _controlElectronicsGroupAdapter.GetAssignedCPUSeriesId(cncSoftware);

			var cuData = _dbAdapter.GetControlUnitCpuDependantData(assignedCpuId, controlUnitId);

			if (axisType.HasValue)
			{
				// Drive-controlled axes use the drive control function modules. Every
				// other axis type, including none, uses the CPU control modules.
				if (axisType.Value == AxisType.DriveControlledAxis)
					return cuData?.DriveControlFunctionModules ?? defaultFm;
			}

			return cuData?.CpuControlFunctionModules ?? defaultFm;
		}

		/// <summary>
		/// With exclusions, Except removes them and also drops duplicate modules, as a set
		/// operation does. Without exclusions, the list from GetFunctionModulesByControlUnitId is
		/// returned as is.
		/// </summary>
		public IList<FunctionModule> GetFunctionModules(AxisType? axisType, string cncSoftware, IEnumerable<FunctionModule> nonSupportedFunctionModules = null)
		{
			var controlUnitId = GetSelectedControlUnitId();
			var fm = GetFunctionModulesByControlUnitId(axisType, controlUnitId, cncSoftware);
			return nonSupportedFunctionModules is not null
				? fm.Except(nonSupportedFunctionModules).ToList()
				: fm;
		}

		public IEnumerable<AxisType> GetSupportedAxisTypes(IEnumerable<AxisType> supportedAxisTypesByMotionControl, string cncSoftware)
		{
			// Keeps only the types supported by both the unit and the motion control, in the
			// unit's order. Example: unit [X, Y, Z] and motion control [Y, Z, W] give [Y, Z].
			return (GetSupportedAxisTypes(cncSoftware) ?? Array.Empty<AxisType>()).Intersect(supportedAxisTypesByMotionControl);
		}

		/// <summary>
		/// Returns an empty sequence when the stored id is not positive or the database has no data
		/// for it.
		/// </summary>
		private IEnumerable<AxisType> GetSupportedAxisTypes(string cncSoftware)
		{
			var controlUnitId = GetSelectedControlUnitId();
			if (controlUnitId > 0)
			{
				return _dbAdapter.GetControlUnitCpuDependantData(_controlElectronicsGroupAdapter.GetAssignedCPUSeriesId(cncSoftware), controlUnitId)?.AxisTypes ?? new List<AxisType>();
			}
			return Array.Empty<AxisType>();
		}

		/// <summary>
		/// Passes the CPU series id (possibly null) and the stored unit id straight to the
		/// terminal-module provider.
		/// </summary>
		public IEnumerable<TerminalModule> GetSupportedTerminalModules(string cncSoftware)
		{
			int? cpuSeriesId = _controlElectronicsGroupAdapter.GetAssignedCPUSeriesId(cncSoftware);
			int controlUnitId = GetSelectedControlUnitId();

			return _terminalModuleProvider.GetSupportedTerminalModules(cpuSeriesId, controlUnitId);
		}

		/// <summary>
		/// A null graph or unit data is a no-op. It renames the device to the unit's full name and
		/// writes id, type and generation through writable persistence over the graph. It then
		/// builds articles from the configuration when one is given, or otherwise lets the
		/// assignment helper create the order-list article.
		/// </summary>
		public void UpdateDeviceInTransaction(IGraph graph, ControlUnitData cuData, IConfiguration config, string cncSoftware)
		{
			if (graph is null || cuData is null)
				return;

			var device = graph.GetWriter(_device);

			var fullName = cuData.GetFullName();
			device.SetName(fullName);

			var controlUnitPersistence = new ControlUnitPersistence(graph.ToPersistenceAccessor(), _featureToggleState);
			controlUnitPersistence.SetControlUnitId(_sizerControlUnit, cuData.ControlUnitId);
			controlUnitPersistence.SetControlUnitType(_sizerControlUnit, cuData.GetControlUnitTypeEnum().ToPersisted());
			controlUnitPersistence.SetControlUnitGeneration(_sizerControlUnit, cuData.Generation.ToPersisted());

			if (config is not null)
			{
				// The primary article is kept for every unit type except CU3x0 (as ControlUnitAssignmentHelper stores it).
				var csStore = ArticleSerializationHelper.CreateArticleConfig(config, "ControlUnit", cuData.ControlUnitType != ControlUnitType.CU3x0, null);
				var controlUnitConfig = new ArticleConfig("ControlUnit");
				controlUnitConfig.Restore(_device);
				controlUnitConfig.CreateChanges(csStore);
				controlUnitConfig.StoreChanges(device);
			}
			else
			{
				_controlUnitAssignmentHelper.CreateArticleInOrderList(device, cuData, _controlElectronicsGroupAdapter.GetAssignedCPUOrderNumber(), cncSoftware);
			}
		}

		/// <summary>
		/// Everything runs in one command: load the target unit's data, rename, create its article,
		/// and write id, type and generation. Then every axis is reassigned to this same unit,
		/// which rebuilds its function modules and sends the reassignment event. Finally one
		/// generation-changed event lists all moved axis ids.
		/// </summary>
		public void ChangeControlUnitType(int targetControlUnitId, IEnumerable<AxisType> supportedAxisTypesByMotionControl, string cncSoftware)
		{
			new SizerCommand("ID_Command_ChangeControlUnitType", (graphAccessor) =>
			{
				var device = graphAccessor.GetWriter(_device);

				var cuData = _dbAdapter.GetControlUnitDataById(targetControlUnitId);

				device.SetName(cuData.GetFullName());
				_controlUnitAssignmentHelper.CreateArticleInOrderList(device, cuData, _controlElectronicsGroupAdapter.GetAssignedCPUOrderNumber(), cncSoftware);

				var controlUnitPersistence = new ControlUnitPersistence(graphAccessor.ToPersistenceAccessor(), _featureToggleState);
				controlUnitPersistence.SetControlUnitId(_sizerControlUnit, targetControlUnitId);
				controlUnitPersistence.SetControlUnitType(_sizerControlUnit, cuData.GetControlUnitTypeEnum().ToPersisted());
				controlUnitPersistence.SetControlUnitGeneration(_sizerControlUnit, cuData.Generation.ToPersisted());

				// Computed once, before the loop, and passed to every axis reassignment.
				var supportedAxisTypes = GetSupportedAxisTypes(supportedAxisTypesByMotionControl, cncSoftware).ToArray();

				var itemIds = new List<string>();

				foreach (var axis in GetAxisPropertyContainers())
				{
					itemIds.Add(axis.ItemId);
					ReassignAxis(axis.ItemId, Id, supportedAxisTypes, graphAccessor, cncSoftware);
				}

				_graphChangeDispatcher.Dispatch(new ControlUnitGenerationChanged(graphAccessor, itemIds));

			}).Execute();
		}

		public void SaveAxisControlModeValidationState(ValidationState validationState)
		{
			SaveValidationStateByStoragePropertyName(ControlUnitStoragePropertyNames.AxisControlModeValidationState, validationState);
		}

		public void DeleteAxisControlModeValidationState()
		{
			// Removes the stored state, so GetAxisControlModeValidationState reads Done
			// afterwards.
			_storage.Remove(_device, ControlUnitStoragePropertyNames.AxisControlModeValidationState);
		}

		public ValidationState GetAxisControlModeValidationState()
		{
			return GetValidationStateByStoragePropertyName(ControlUnitStoragePropertyNames.AxisControlModeValidationState);
		}

		/// <summary>
		/// Saves the control-mode flags through the same visitor path as the other flag-based
		/// results.
		/// </summary>
		public void SaveAxisControlModeValidationResult(AxisControlModeValidationFlags controlModeValidationFlags)
		{
			SaveFlagBasedValidationResult(controlModeValidationFlags);
		}

		public void DeleteAxisControlModeValidationResult()
		{
			_storage.MakeBatchChanges(GetFlagBasedValidationResult(ValidationType.AxisControlMode));
		}

		/// <summary>
		/// Does nothing unless both the unit data and a non-empty list of updated articles are
		/// given; only then is a command opened.
		/// </summary>
		public void SetUpdatedArticles(IEnumerable<UpdatedDeviceArticles> updatedArticles, ControlUnitData cuData, string cncSoftware)
		{
			if (cuData is not null && updatedArticles is not null && updatedArticles.Any())
			{
				SizerCommand.CreateAndExecute("Sizer_ID_Command_RepairConfiguration", graph =>
				{
					SetUpdatedArticlesInTransaction(graph, cuData, updatedArticles, cncSoftware);
				});
			}
		}

		/// <summary>
		/// Only the first UpdatedDeviceArticles entry is passed to the assignment helper, together
		/// with the group's assigned CPU order number. A null graph throws.
		/// </summary>
		public void SetUpdatedArticlesInTransaction(IGraph graph, ControlUnitData cuData, IEnumerable<UpdatedDeviceArticles> updatedArticles, string cncSoftware)
		{
			ArgumentNullException.ThrowIfNull(graph);

			var cpuOrderNumber = _controlElectronicsGroupAdapter.GetAssignedCPUOrderNumber();

			var device = graph.GetWriter(_device);

			_controlUnitAssignmentHelper.CreateArticleInOrderListFromUpdateArticleResult(device, cuData, updatedArticles.FirstOrDefault(), cpuOrderNumber, cncSoftware);
		}

		public ControlUnitType GetControlUnitType()
		{
			// Reads the stored type through the read-only persistence and maps it to the domain
			// enum.
			return _controlUnitPersistence.GetControlUnitType(_sizerControlUnit).ToDomain();
		}

		public ControlUnitGeneration GetControlUnitGeneration()
		{
			// With the CU3203 toggle off, the stored generation is ignored and every unit reports
			// Gen2.
			return _featureToggleState.EnableCU3203
				? _controlUnitPersistence.GetControlUnitGeneration(_sizerControlUnit).ToDomain()
				: ControlUnitGeneration.Gen2;
		}

		/// <summary>
		/// Takes the group's count of units per internal id and removes this unit from it. The
		/// dictionary is changed in place and returned. Example: counts {5: 2, 7: 1} with self id 5
		/// give {5: 1, 7: 1}; with self id 7 they give {5: 2}.
		/// </summary>
		public IDictionary<int, int> CountOtherControlUnitsByInternalIdInGroup()
		{
			var counted = _controlElectronicsGroupAdapter.CountControlUnitsByInternalId();
			var selfId = _controlUnitPersistence.GetControlUnitId(_sizerControlUnit);

			// When this unit's id is not counted, the group's counts are returned unchanged.
			if (!counted.TryGetValue(selfId, out var count))
				return counted;

			if (count == 1)
				counted.Remove(selfId);
			else
				counted[selfId] = count - 1;

			return counted;
		}

		public EquipmentIdentifierInfo GetEquipmentIdentifierInfo()
		{
			// A new info object is built around the device on every call.
			return new EquipmentIdentifierInfo(_device);
		}

		public string GetDeviceId()
		{
			return Id;
		}
	}
}
