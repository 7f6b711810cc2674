/*
 * Creates motion profile devices for one mechanical system definition. The constructor keeps only
 * the definition's MotionProfileNameId and ModelType, not the definition itself. CreateDevice
 * names the device from that name ID and creates it under the shared motion profile type ID. A
 * MotionProfileDefaultPropertySetter then writes the defaults that depend on the stored model
 * type.
 */
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.Infrastructure.Persistence.MotionProfile;
using Shared.Load.Infrastructure.PropertySetters;

namespace Desktop.Load.PlugIn.Types.DeviceFactory;

/// <summary>
///   Serves as factory for motion profile devices
/// </summary>
public class MotionProfileDeviceFactory : PluginDeviceFactory
{
    private readonly INameService _nameService;

    private readonly IPropertyPersistence _propertyPersistence;

    private readonly IWriteVersionInfo _versionWriter;

    /// <summary>
    /// This holds the definition's MotionProfileNameId, not its mechanical system name.
    /// </summary>
    private readonly string _mechanicsType;

    /// <summary>
    /// Only the model type from the definition is needed later; it selects the defaults written for
    /// the device.
    /// </summary>
    private readonly ModelType _modelType;

    public MotionProfileDeviceFactory(
        IPropertyPersistence propertyPersistence,
        INameService nameService,
        MechanicalSystemDefinition mechanicalSystemDefinition,
        IWriteVersionInfo versionWriter)
    {
        _propertyPersistence = propertyPersistence;
        _mechanicsType = mechanicalSystemDefinition.MotionProfileNameId;
        _nameService = nameService;
        _versionWriter = versionWriter;
        _modelType = mechanicalSystemDefinition.ModelType;
    }

    /// <summary>
    ///   Creates the device as a child of a project.
    /// </summary>
    /// <param name="project"></param>
    /// <param name="name"></param>
    public override IDevice? CreateDevice(IGroup? project, string name)
    {
        // A null project yields null before any naming or persistence work is done.
        if (project == null)
        {
            return null;
        }

        IDevice? deviceData;

        name = $"{_mechanicsType}";

        if (_nameService != null)
        {
            name = _nameService.CreateName(project, name);
        }

        // Every motion profile device uses the same type ID, whatever definition this instance was
        // built with.
        deviceData = project.CreateDevice(Guids4Plugin.MotionProfileDeviceTypeId.ToString(), name);

        if (deviceData != null)
        {
            var persistenceAccessor = new PersistenceAccessor();
            persistenceAccessor.Set(_propertyPersistence);

            var defaultPropertySetter =
                new MotionProfileDefaultPropertySetter(
                    new MotionProfilePersistence(persistenceAccessor), _versionWriter);

            // This runs only when the project returned a device, because the setter stores the
            // defaults under its ID.
            defaultPropertySetter.SetDefaultProperties(deviceData.Id, _modelType);
        }

        return deviceData;
    }
}
