/*
 * Connects one axis group in the device graph to the load model. The load container of the axis is
 * found by trying, in order, the parent's leading axis, the parent's main axis and then the axis
 * itself. The container found is wrapped in a LoadGroup, which is cached and rebuilt only when the
 * container's Id changes. Queries such as HasLoad or AreMotionProfileAndMechanicsSpecified go
 * through that wrapper. The Create* methods all follow one sequence inside a SizerCommand: build a
 * factory, optionally delete the existing load devices, make sure a container exists, then create
 * the device, throwing if the factory returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Load.PlugIn.Types.DeviceFactory;
using Desktop.Load.PlugIn.Types.LoadContainerGroup;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.PlugIn.Persistence;
using Shared.Common.PlugIn.SizerVersionControl;
using Shared.Load.ApplicationServices.MotionProfile;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.PlugIn.Types;

public class LoadAdapter : ILoadAdapter, IReadOnlyLoadAdapter
{
	/// <summary>
	/// The axis served by this adapter; its parent supplies the leading and main axes used when
	/// searching for a container.
	/// </summary>
	private readonly IReadOnlyExtensibleGroup _axis;

	private readonly IReadOnlyPropertyPersistence _readOnlyPropertyPersistence;

	private readonly IBackendServiceContainer _tstServices;

	private readonly IInstanceProvider _instanceProvider;

	/// <summary>
	/// Cached wrapper around the current load container, cleared whenever no container is found.
	/// </summary>
	private ILoadGroup _loadGroup;

	/// <summary>
	/// Null when the container holds no devices, and also when the load group does not implement
	/// IReadOnlyLoad4Dimensioning, since the as cast yields null.
	/// </summary>
	public IReadOnlyLoad4Dimensioning Load4Dimensioning => HasLoad() ? GetLoadGroup() as IReadOnlyLoad4Dimensioning : null;

	public LoadAdapter(
		IReadOnlyExtensibleGroup axis,
		IReadOnlyPropertyPersistence readOnlyPropertyPersistence,
		IBackendServiceContainer tstServices,
		IInstanceProvider instanceProvider)
	{
		_axis = axis;
		_readOnlyPropertyPersistence = readOnlyPropertyPersistence;
		_tstServices = tstServices;
		// The instance provider is checked up front because it is handed to every new LoadGroup
		// and resolves the mechanical systems loader for the factories.
		_instanceProvider = instanceProvider ?? throw new ArgumentNullException(nameof(instanceProvider));
	}

	Shared.Load.Infrastructure.Adapter.Interfaces.IReadOnlyLoadGroup IReadOnlyLoadAdapter.GetLoadGroup()
	{
		return GetLoadGroup();
	}

	/// <summary>
	/// The container lookup is repeated on every call, so the result follows graph changes. For
	/// example, once a leading axis gains a container, its Id differs from the cached one and a new
	/// LoadGroup is built.
	/// </summary>
	public ILoadGroup GetLoadGroup()
	{
		var loadContainer = GetGantryLoadContainer() ??
		                    GetMainSubLoadContainer() ??
		                    GetLoadContainerFromAxis(_axis);

		if (loadContainer == null)
		{
			_loadGroup = null;
			return null;
		}

		if (_loadGroup == null || !_loadGroup.Id.Equals(loadContainer.Id))
		{
			_loadGroup = new LoadGroup(
				loadContainer as IReadOnlyExtensibleGroup,
				_readOnlyPropertyPersistence,
				_tstServices.SessionStorage,
				_instanceProvider);

			return _loadGroup;
		}

		return _loadGroup;
	}

	public string GetAxisId()
	{
		return _axis.Id;
	}

	/// <summary>
	/// An existing but empty container counts as having no load.
	/// </summary>
	public bool HasLoad()
	{
		return GetLoadContainerDevices().Any();
	}

	/// <summary>
	/// True when there is no container, or when the group has none of the mechanical system, load
	/// cycle or load characteristics load types.
	/// </summary>
	public bool HasNoneLoadType()
	{
		var loadGroup = GetLoadGroup();

		if (loadGroup == null)
		{
			return true;
		}

		if (loadGroup.HasMechanicalSystemLoadType()
		    || loadGroup.HasLoadCycleLoadType()
		    || loadGroup.HasLoadCharacteristicsLoadType())
		{
			return false;
		}

		return true;
	}

	public bool AreMotionProfileAndMechanicsSpecified()
	{
		var loadGroup = GetLoadGroup();

		if (loadGroup == null)
		{
			return false;
		}

		// Both the mechanical system and the motion profile must exist, validate as Ok, and the
		// profile must contain more than one movement.
		Shared.Load.Infrastructure.Adapter.Interfaces.IReadOnlyMechanicalSystem mechanics = loadGroup.GetMechanicalSystem();
		Shared.Load.Infrastructure.Adapter.Interfaces.IReadOnlyMotionProfile mp = loadGroup.GetMotionProfile();
		if (mechanics == null || mp == null)
		{
			return false;
		}

		// The returned bool is ignored. If no result is produced, mechCheck is null, the first
		// comparison becomes null != Ok, which is true, and the method returns false.
		mechanics.TryGetValidateMechanicalSystemResult(out var mechCheck);

		if (mechCheck?.ParameterConsistencyResult != ValidationResult.Ok
		    || mechCheck.TransmissionConsistencyResult != ValidationResult.Ok)
		{
			return false;
		}

		if (mp.GetMotionProfileValidationResult() != ValidationResult.Ok)
		{
			return false;
		}

		var mpCheck = mp.GetValidateMotionProfileResult();

		// With null mpCheck, an invalid profile, or a profile of 0 or 1 movements, the pattern
		// fails and the result is false.
		return mpCheck is { ProfileIsValid: true, Profile.Movements.Count: > 1 };
	}

	/// <summary>
	/// Dispatches on the device type Id. An Id that matches none of the six branches does nothing.
	/// DeleteExisting controls whether the current load devices are removed first.
	/// </summary>
	public void CreateOrDeleteLoadDevice(Guid definitionDeviceTypeId, MechanicalSystemDefinition definition, CreateDeviceOptions options)
	{
		var isDeletePrevious = options.HasFlag(CreateDeviceOptions.DeleteExisting);

		if (definitionDeviceTypeId.Equals(Guids4Plugin.ConstantLoadDeviceTypeId))
		{
			CreateConstantLoad(isDeletePrevious);
		}
		else if (definitionDeviceTypeId.Equals(Guids4Plugin.LoadCharacteristicDeviceTypeId))
		{
			CreateLoadCharacteristic(isDeletePrevious);
		}
		else if (definitionDeviceTypeId.Equals(Guids4Plugin.LoadCycleDeviceTypeId))
		{
			CreateLoadCycle(isDeletePrevious);
		}
		else if (definitionDeviceTypeId.Equals(Guids4Plugin.LoadCycleImportDeviceTypeId))
		{
			CreateLoadCycleImport(isDeletePrevious);
		}
		else if (definitionDeviceTypeId.Equals(Guids4Plugin.MechanicalSystemDeviceTypeId))
		{
			CreateMechanics(definition, options, isDeletePrevious);
		}
		else if (definitionDeviceTypeId.Equals(Guids4Plugin.SpindleWithLoadPointsDeviceTypeId))
		{
			CreateSpindleWithLoadPointsMechanics(definition, isDeletePrevious);
		}
	}

	/// <summary>
	/// With no filter arguments every device is kept; otherwise only devices whose type Id is
	/// listed are kept. The lookup calls GetLoadGroup, which also refreshes the cache.
	/// </summary>
	private IEnumerable<IReadOnlyDevice> GetLoadContainerDevices(params string[] deviceFilter)
	{
		var id = GetLoadGroup()?.Id ?? null;

		if (id == null)
		{
			return [];
		}

		// If the graph has no extensible group with that Id, the result is empty rather than null.
		return (_tstServices.Graph.GetExtensibleGroup(id)?.GetDevices()
		       ?? Array.Empty<IReadOnlyDevice>())
		       .Where(d => deviceFilter.Length == 0 || deviceFilter.Contains(d.DeviceType.DeviceTypeId));
	}

	/// <summary>
	/// DeleteLoadDevices removes only devices, not the container, so after a delete the existing
	/// container is found here and reused.
	/// </summary>
	private string CreateLoadContainerIfNecessary(IGraph graph)
	{
		var existingLoadContainer = GetLoadGroup();
		if (existingLoadContainer != null)
		{
			return existingLoadContainer.Id;
		}

		var tstLoadContainer = graph.GetExtensibleGroup(_axis.Id);
		var versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graph);
		var loadContainerGroup = new LoadContainerGroupFactory(_tstServices.NameService, versionInfo);

		// The new container is created as a child of the axis's own group, not of a leading or
		// main axis.
		IExtensibleGroup containerGroup = loadContainerGroup.CreateGroup(tstLoadContainer, "ID_LoadContainer");
		if (containerGroup == null)
		{
			throw new InvalidOperationException("Failed to create Load Container in Axis");
		}

		return containerGroup.Id;
	}

	/// <summary>
	/// The factory is built before any deletion, and the whole body runs as one command through
	/// Execute.
	/// </summary>
	private void CreateConstantLoad(bool deletePrevious)
	{
		new SizerCommand("ID_Command_AddLoad", graph =>
		{
			var versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graph);
			var constantLoadFactory
				= new ConstantLoadDeviceFactory(
					new TstPropertyPersistence(graph),
					_tstServices.NameService,
					_instanceProvider.Resolve<IMechanicalSystemsLoader>(),
					versionInfo);

			// Deletion comes first so that the new device is the only load device in the
			// container.
			if (deletePrevious)
			{
				DeleteLoadDevices(graph);
			}

			var loadContainerId = CreateLoadContainerIfNecessary(graph);
			var loadContainer = graph.GetGroup(loadContainerId);

			// A null device raises an exception inside the command body, after any deletion has
			// already happened in that body.
			IDevice constantLoadDevice = constantLoadFactory.CreateDevice(loadContainer, "Constant load");
			if (constantLoadDevice == null)
			{
				throw new InvalidOperationException("Error while creating Constant load device");
			}

		}).Execute();
	}

	private void CreateLoadCharacteristic(bool deletePrevious)
	{
		new SizerCommand("ID_Command_AddLoad", graph =>
		{
			var versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graph);
			var loadCharacteristicFactory
				= new LoadCharacteristicDeviceFactory(
					new TstPropertyPersistence(graph),
					_tstServices.NameService,
					versionInfo);

			if (deletePrevious)
			{
				DeleteLoadDevices(graph);
			}

			var loadContainerId = CreateLoadContainerIfNecessary(graph);
			var loadContainer = graph.GetGroup(loadContainerId);

			IDevice loadCharacteristicDevice = loadCharacteristicFactory.CreateDevice(loadContainer, "Load characteristic");
			if (loadCharacteristicDevice == null)
			{
				throw new InvalidOperationException("Error while creating Load characteristic device");
			}

		}).Execute();
	}

	private void CreateLoadCycle(bool deletePrevious)
	{
		new SizerCommand("ID_Command_AddLoad", graph =>
		{
			var versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graph);
			var loadCycleFactory
				= new LoadCycleDeviceFactory(
					new TstPropertyPersistence(graph),
					_tstServices.NameService,
					_instanceProvider.Resolve<IMechanicalSystemsLoader>(),
					versionInfo);

			if (deletePrevious)
			{
				DeleteLoadDevices(graph);
			}

			var loadContainerId = CreateLoadContainerIfNecessary(graph);
			var loadContainer = graph.GetGroup(loadContainerId);

			IDevice loadCycleDevice = loadCycleFactory.CreateDevice(loadContainer, "Load cycle");
			if (loadCycleDevice == null)
			{
				throw new InvalidOperationException("Error while creating Load cycle device");
			}

		}).Execute();
	}

	private void CreateSpindleWithLoadPointsMechanics(MechanicalSystemDefinition definition, bool deletePrevious)
	{
		new SizerCommand("ID_Command_AddLoad", graph =>
		{
			var versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graph);
			var loadCycleFactory
				= new SpindleWithLoadPointsDeviceFactory(
					new TstPropertyPersistence(graph),
					_tstServices.NameService,
					_instanceProvider.Resolve<IMechanicalSystemsLoader>(),
					definition,
					versionInfo);

			if (deletePrevious)
			{
				DeleteLoadDevices(graph);
			}

			var loadContainerId = CreateLoadContainerIfNecessary(graph);
			var loadContainer = graph.GetGroup(loadContainerId);

			// The device is named after the definition instead of a fixed text.
			IDevice loadCycleDevice = loadCycleFactory.CreateDevice(loadContainer, definition.Name);
			if (loadCycleDevice == null)
			{
				throw new InvalidOperationException("Error while creating Load cycle device");
			}

		}).Execute();
	}

	private void CreateLoadCycleImport(bool deletePrevious)
	{
		new SizerCommand("ID_Command_AddLoad", graph =>
		{
			var versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graph);
			var loadCycleFactory
				= new LoadCycleImportDeviceFactory(
					new TstPropertyPersistence(graph),
					_tstServices.NameService,
					_instanceProvider.Resolve<IMechanicalSystemsLoader>(),
					versionInfo);

			if (deletePrevious)
			{
				DeleteLoadDevices(graph);
			}

			var loadContainerId = CreateLoadContainerIfNecessary(graph);
			var loadContainer = graph.GetGroup(loadContainerId);

			IDevice loadCycleDevice = loadCycleFactory.CreateDevice(loadContainer, "Load cycle import");
			if (loadCycleDevice == null)
			{
				throw new InvalidOperationException("Error while creating Load cycle Import device");
			}

		}).Execute();
	}

	/// <summary>
	/// The options are checked in a fixed order: MechanicsAndTraversing, then MechanicsOnly, then
	/// TraversingOnly. If none of them is set, a container may still be created but no device is
	/// added.
	/// </summary>
	private void CreateMechanics(MechanicalSystemDefinition definition, CreateDeviceOptions options, bool deletePrevious)
	{
		new SizerCommand("ID_Command_AddLoad", graph =>
		{
			var versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graph);
			var mechanicalSystemFactory =
					new MechanicalSystemDeviceFactory(
							new TstPropertyPersistence(graph),
							_tstServices.NameService,
							Guids4Plugin.MechanicalSystemDeviceTypeId,
							definition,
							versionInfo);

			var motionProfileFactory =
					new MotionProfileDeviceFactory(
							new TstPropertyPersistence(graph),
							_tstServices.NameService,
							definition,
							versionInfo);

			if (deletePrevious)
			{
				DeleteLoadDevices(graph);
			}

			var loadContainerId = CreateLoadContainerIfNecessary(graph);
			var loadContainer = graph.GetGroup(loadContainerId);

			IDevice mechanicalSystemDevice;
			IDevice motionProfileDevice;

			// When several flags are combined, this branch wins because it is tested first.
			if (options.HasFlag(CreateDeviceOptions.MechanicsAndTraversing))
			{
				mechanicalSystemDevice = mechanicalSystemFactory.CreateDevice(loadContainer, definition.Name);

				if (mechanicalSystemDevice == null)
				{
					throw new InvalidOperationException("Error while creating mechanics device");
				}

				// The motion profile is placed in the same container as the mechanical system.
				motionProfileDevice = motionProfileFactory.CreateDevice(loadContainer, "ID_LoadSelector_MotionProfile");

				if (motionProfileDevice == null)
				{
					throw new InvalidOperationException("Error while creating motion profile device");
				}
			}
			else if (options.HasFlag(CreateDeviceOptions.MechanicsOnly))
			{
				mechanicalSystemDevice = mechanicalSystemFactory.CreateDevice(loadContainer, definition.Name);

				if (mechanicalSystemDevice == null)
				{
					throw new InvalidOperationException("Error while creating mechanics device");
				}
			}
			else if (options.HasFlag(CreateDeviceOptions.TraversingOnly))
			{
				motionProfileDevice = motionProfileFactory.CreateDevice(loadContainer, "ID_LoadSelector_MotionProfile");

				if (motionProfileDevice == null)
				{
					throw new InvalidOperationException("Error while creating free motion profile device");
				}
			}

		}).Execute();
	}

	private void DeleteLoadDevices(IGraph graphAccessor)
	{
		// Devices are copied into a list before removal, so the graph is not changed while the
		// lazy device query is still being enumerated.
		var loadDevices = new List<KeyValuePair<string, IReadOnlyDevice>>(2);
		foreach (IReadOnlyDevice device in GetLoadContainerDevices())
		{
			loadDevices.Add(new KeyValuePair<string, IReadOnlyDevice>(device.DeviceType.DeviceTypeId, device));
		}

		if (loadDevices.Count > 0)
		{
			foreach (KeyValuePair<string, IReadOnlyDevice> keyValuePair in loadDevices)
			{
				graphAccessor.Remove(keyValuePair.Value);
			}
		}
	}

	/// <summary>
	/// Returns null when the axis has no parent or the parent reports no leading axis; otherwise
	/// returns that axis's container.
	/// </summary>
	private IReadOnlyGroup GetGantryLoadContainer()
	{
		var axis = _axis
			.GetParent()?
			.GetLeadingAxis();

		if (axis == null)
		{
			return null;
		}

		return GetLoadContainerFromAxis(axis);
	}

	private IReadOnlyGroup GetMainSubLoadContainer()
	{
		var axis = _axis
			.GetParent()?
			.GetMainAxis();

		if (axis == null)
		{
			return null;
		}

		return GetLoadContainerFromAxis(axis);
	}

	/// <summary>
	/// Returns the first child group whose graph counterpart has a LoadContainerGroupType, or null
	/// when there is none.
	/// </summary>
	private IReadOnlyGroup GetLoadContainerFromAxis(IReadOnlyGroup axis)
	{
		if (axis == null)
		{
			return null;
		}

		var loadContainer =
			axis
				.GetGroups()
				.FirstOrDefault(g =>
				{
					// The type is read from the extensible group looked up in the graph by Id, not
					// from the child group instance.
					var group = _tstServices.Graph.GetExtensibleGroup(g.Id);
					return group?.Type is LoadContainerGroupType;
				});

		return loadContainer;
	}
}
