/*
 * Creates load characteristic devices under a project group and gives them default properties.
 * CreateDevice picks a fixed base name, lets the name service adjust it, and creates the device
 * under the load characteristic type ID. If a device comes back, SetDefaultPropertiesForDevice
 * writes its defaults through a LoadDefaultPropertySetter.
 */
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Load.Infrastructure.Persistence.LoadCycle;
using Shared.Load.Infrastructure.PropertySetters;

namespace Desktop.Load.PlugIn.Types.DeviceFactory;

/// <summary>
///   Serves as factory for load characteristic devices
/// </summary>
public class LoadCharacteristicDeviceFactory : PluginDeviceFactory
{
    private readonly INameService _nameService;

    private readonly IPropertyPersistence _propertyPersistence;

    private readonly IWriteVersionInfo _versionWriter;

    public LoadCharacteristicDeviceFactory(
        IPropertyPersistence propertyPersistence,
        INameService nameService,
        IWriteVersionInfo versionWriter)
    {
        _propertyPersistence = propertyPersistence;
        _nameService = nameService;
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

        // The caller's name is overwritten, so every device is named from this base ID, as passed
        // through the name service when one is present.
        name = "ID_LoadCharacteristic";

        if (_nameService != null)
        {
            name = _nameService.CreateName(project, name);
        }

        // If the project returns null, no defaults are written and null is passed back to the
        // caller.
        IDevice? deviceData = project.CreateDevice(Guids4Plugin.LoadCharacteristicDeviceTypeId.ToString(), name);

        if (deviceData != null)
        {
            SetDefaultPropertiesForDevice(deviceData);
        }

        return deviceData;
    }

    /// <summary>
    ///   Sets the default properties for a load characteristic device.
    /// </summary>
    /// <param name="device"></param>
    private void SetDefaultPropertiesForDevice(IDevice device)
    {
        var persistenceAccessor = new PersistenceAccessor();
        persistenceAccessor.Set(_propertyPersistence);

        // Unlike the other load factories, this setter receives no mechanical systems loader. The
        // characteristic defaults are also requested with a null second argument.
        var loadDefaultPropertySetter = new LoadDefaultPropertySetter(
            new LoadCyclePersistence(persistenceAccessor), _versionWriter, null);

        loadDefaultPropertySetter.SetDefaultPropertiesForLoadCharacteristicDevice(device.Id, null);
    }
}
