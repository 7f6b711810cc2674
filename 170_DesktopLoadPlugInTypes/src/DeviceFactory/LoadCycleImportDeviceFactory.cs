/*
 * Creates imported load cycle devices in a project group and sets their defaults. CreateDevice
 * ignores the passed name and starts from a fixed base ID, which the name service may adjust. It
 * then asks the project for a device of the load cycle import type. When a device is returned, its
 * ID goes to a LoadDefaultPropertySetter that writes the import defaults through the injected
 * property persistence.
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
///   Serves as factory for imported load cycle devices
/// </summary>
public class LoadCycleImportDeviceFactory : PluginDeviceFactory
{
    /// <summary>
    /// The constructor accepts null here, and CreateDevice then keeps the raw base name ID.
    /// </summary>
    private readonly INameService _nameService;

    private readonly IPropertyPersistence _propertyPersistence;

    private readonly IMechanicalSystemsLoader _mechanicalSystemsLoader;

    private readonly IWriteVersionInfo _versionWriter;

    public LoadCycleImportDeviceFactory(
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
        if (project == null)
        {
            return null;
        }

        // The base name ID is fixed for every imported load cycle, whatever name the caller
        // passes.
        name = "ID_LoadSelector_LoadCycleImport";

        if (_nameService != null)
        {
            name = _nameService.CreateName(project, name);
        }

        // The device type comes from the load cycle import ID. The project may return null, in
        // which case no properties are written.
        IDevice? deviceData = project.CreateDevice(Guids4Plugin.LoadCycleImportDeviceTypeId.ToString(), name);

        if (deviceData != null)
        {
            SetDefaultPropertiesForDevice(deviceData);
        }

        return deviceData;
    }

    /// <summary>
    ///   Sets the default properties for an imported load cycle device
    /// </summary>
    /// <param name="device"></param>
    private void SetDefaultPropertiesForDevice(IDevice device)
    {
        // The accessor wraps the same injected property persistence on each call.
        var persistenceAccessor = new PersistenceAccessor();
        persistenceAccessor.Set(_propertyPersistence);

        var loadDefaultPropertySetter = new LoadDefaultPropertySetter(
            new LoadCyclePersistence(persistenceAccessor), _versionWriter, _mechanicalSystemsLoader);

        // This step runs only for a device the project actually created, because defaults are
        // stored under its ID.
        loadDefaultPropertySetter.SetDefaultPropertiesForLoadCycleImport(device.Id);
    }
}
