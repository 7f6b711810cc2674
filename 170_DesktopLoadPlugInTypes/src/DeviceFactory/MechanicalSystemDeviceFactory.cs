/*
 * Creates mechanical system devices, one factory instance per mechanical system definition. The
 * constructor takes the device type ID and the definition, and stores the definition's
 * MechanicalSystemNameId as the base name. CreateDevice names the device from that base name,
 * creates it under the injected type ID, and then writes defaults. The defaults come from a
 * MechanicalSystemDefaultPropertySetter that receives the whole definition.
 */
using System;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.Infrastructure.Persistence.MechanicalSystem;
using Shared.Load.Infrastructure.PropertySetters;

namespace Desktop.Load.PlugIn.Types.DeviceFactory;

/// <summary>
///   Serves as factory for mechanical system devices
/// </summary>
public class MechanicalSystemDeviceFactory : PluginDeviceFactory
{
    private readonly INameService _nameService;

    private readonly IPropertyPersistence _propertyPersistence;

    /// <summary>
    /// This is taken from the definition's MechanicalSystemNameId at construction, so every device
    /// from this instance starts with the same base name.
    /// </summary>
    private readonly string _mechanicsType;

    /// <summary>
    /// The type ID is supplied per instance rather than read from a shared ID pool, which lets one
    /// class serve several mechanical system kinds.
    /// </summary>
    private readonly Guid _deviceTypeId;

    private readonly MechanicalSystemDefinition _mechanicalSystemDefinition;

    private readonly IWriteVersionInfo _versionWriter;

    public MechanicalSystemDeviceFactory(
        IPropertyPersistence propertyPersistence,
        INameService nameService,
        Guid deviceTypeId,
        MechanicalSystemDefinition mechanicalSystemDefinition,
        IWriteVersionInfo versionWriter)
    {
        _propertyPersistence = propertyPersistence;
        _mechanicalSystemDefinition = mechanicalSystemDefinition;
        _versionWriter = versionWriter;
        _mechanicsType = mechanicalSystemDefinition.MechanicalSystemNameId;
        _nameService = nameService;
        _deviceTypeId = deviceTypeId;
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

        IDevice? deviceData;

        // The passed name is replaced by the definition's name ID, which the name service may then
        // adjust for the project.
        name = $"{_mechanicsType}";

        if (_nameService != null)
        {
            name = _nameService.CreateName(project, name);
        }

        // If the project returns null, the default properties are skipped and null is returned.
        deviceData = project.CreateDevice(_deviceTypeId.ToString(), name);

        if (deviceData != null)
        {
            var persistenceAccessor = new PersistenceAccessor();
            persistenceAccessor.Set(_propertyPersistence);

            // The setter writes through a mechanical system persistence built on a fresh accessor
            // around the injected property persistence.
            var defaultPropertySetter = new MechanicalSystemDefaultPropertySetter(new MechanicalSystemPersistence(persistenceAccessor), _versionWriter);

            defaultPropertySetter.SetDefaultProperties(deviceData.Id, _mechanicalSystemDefinition);
        }

        return deviceData;
    }
}
