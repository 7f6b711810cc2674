/*
 * Creates user-defined load cycle devices in a project group and writes their default properties.
 * A null project stops the work at once. Otherwise CreateDevice derives the name from a fixed base
 * ID and creates the device under the load cycle type ID. It then passes the device's ID to a
 * LoadDefaultPropertySetter, which works on the shared property persistence, the version writer
 * and the mechanical systems loader.
 */
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.Infrastructure.Persistence.LoadCycle;
using Shared.Load.Infrastructure.PropertySetters;

namespace Desktop.Load.PlugIn.Types.DeviceFactory;

/// <summary>
///   Serves as factory for load cycle devices
/// </summary>
public class LoadCycleDeviceFactory : PluginDeviceFactory
{
    private readonly INameService _nameService;

    private readonly IPropertyPersistence _propertyPersistence;

    private readonly IMechanicalSystemsLoader _mechanicalSystemsLoader;

    private readonly IWriteVersionInfo _versionWriter;

    public LoadCycleDeviceFactory(
        IPropertyPersistence propertyPersistence,
        INameService nameService,
        IMechanicalSystemsLoader mechanicalSystemsLoader,
        IWriteVersionInfo versionWriter)
    {
        _propertyPersistence = propertyPersistence;
        _nameService = nameService;
        _mechanicalSystemsLoader = mechanicalSystemsLoader;
        _versionWriter = versionWriter;
    }

    /// <summary>
    ///   Creates the device as a child of a project.
    /// </summary>
    /// <param name="project"></param>
    /// <param name="name"></param>
    public override IDevice? CreateDevice(IGroup? project, string name)
    {
        // A missing project yields null rather than an exception, so callers must handle a null
        // device.
        if (project == null)
        {
            return null;
        }

        // The incoming name is discarded. The name service, when present, receives this base ID
        // together with the project and returns the name actually used.
        name = "ID_LoadCycle";

        if (_nameService != null)
        {
            name = _nameService.CreateName(project, name);
        }

        IDevice? deviceData = project.CreateDevice(Guids4Plugin.LoadCycleDeviceTypeId.ToString(), name);

        // Properties are keyed by device ID, so defaults can only be set once creation has
        // succeeded.
        if (deviceData != null)
        {
            SetDefaultPropertiesForDevice(deviceData);
        }

        return deviceData;
    }

    /// <summary>
    ///   Sets the default properties for a user defined load cycle device
    /// </summary>
    /// <param name="device"></param>
    private void SetDefaultPropertiesForDevice(IDevice device)
    {
        // The persistence chain is rebuilt on each call: accessor, then load cycle persistence,
        // then setter. No setter state is kept between devices.
        var persistenceAccessor = new PersistenceAccessor();
        persistenceAccessor.Set(_propertyPersistence);

        var loadDefaultPropertySetter = new LoadDefaultPropertySetter(
            new LoadCyclePersistence(persistenceAccessor), _versionWriter, _mechanicalSystemsLoader);

        loadDefaultPropertySetter.SetDefaultPropertiesForLoadCycleDevice(device.Id);
    }
}
