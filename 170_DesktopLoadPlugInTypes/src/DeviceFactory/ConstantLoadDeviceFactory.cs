/*
 * Creates constant load devices inside a project group and fills in their default properties.
 * CreateDevice starts from a fixed base name and lets the name service derive the final name for
 * the project. It then asks the project to create the device under the constant load type ID.
 * Finally it passes the new device's ID to a LoadDefaultPropertySetter built from the injected
 * persistence, version writer and mechanical systems loader.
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
///   Serves as factory for constant load devices
/// </summary>
public class ConstantLoadDeviceFactory : PluginDeviceFactory
{
    /// <summary>
    /// The constructor does not check this for null; if it is null, CreateDevice uses the base name
    /// unchanged.
    /// </summary>
    private readonly INameService _nameService;

    private readonly IPropertyPersistence _propertyPersistence;

    private readonly IMechanicalSystemsLoader _mechanicalSystemsLoader;

    private readonly IWriteVersionInfo _versionWriter;

    public ConstantLoadDeviceFactory(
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
        // Without a parent project there is nowhere to create the device, so nothing is written
        // and null is returned.
        if (project == null)
        {
            return null;
        }

        // The name argument is not used. Every device starts from this fixed base name ID, which
        // the name service may then adjust for the project.
        name = "ID_ConstantLoad";

        if (_nameService != null)
        {
            name = _nameService.CreateName(project, name);
        }

        IDevice? deviceData = project.CreateDevice(Guids4Plugin.ConstantLoadDeviceTypeId.ToString(), name);

        // Defaults are written only after the project has returned a device, because the setter
        // addresses the properties by the device's ID.
        if (deviceData != null)
        {
            SetDefaultPropertiesForDevice(deviceData);
        }

        return deviceData;
    }

    /// <summary>
    ///   Sets the default properties for a constant load device.
    /// </summary>
    /// <param name="device"></param>
    private void SetDefaultPropertiesForDevice(IDevice device)
    {
        // Each call creates a fresh accessor around the injected property persistence, and the
        // load cycle persistence reads and writes through it.
        var persistenceAccessor = new PersistenceAccessor();
        persistenceAccessor.Set(_propertyPersistence);

        var loadDefaultPropertySetter = new LoadDefaultPropertySetter(
            new LoadCyclePersistence(persistenceAccessor), _versionWriter, _mechanicalSystemsLoader);

        loadDefaultPropertySetter.SetDefaultPropertiesForConstantLoadDevice(device.Id);
    }
}
