/*
 * Creates a spindle-with-load-points device in a group and writes its default persisted
 * properties. CreateDevice ignores the caller's name and uses a fixed base name, made unique
 * through the name service when one is given. Defaults are written only if the group actually
 * created the device. All writes go through one PersistenceAccessor that wraps the injected
 * property persistence, keyed by the new device's id. The written defaults cover the mechanical
 * system values from the given definition, empty spindle and tool inertia calculator data, the
 * load characteristic, and the base mech name.
 */
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.DomainModel.Commons;
using Shared.Load.Infrastructure.PropertySetters;
using Shared.Load.Infrastructure.Persistence.LoadCycle;
using Shared.Load.Infrastructure.Persistence.MechanicalSystem;
using Shared.Load.Infrastructure.Interfaces.Persistence.MechanicalSystem;
using Shared.Load.Infrastructure.Persistence.MotionProfile;
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MechanicalSystem;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Base.GuidPool;
using System.Collections.Generic;

namespace Desktop.Load.PlugIn.Types.DeviceFactory;

public class SpindleWithLoadPointsDeviceFactory : PluginDeviceFactory
{
    private readonly IPropertyPersistence _propertyPersistence;
    private readonly INameService _nameService;
    private readonly IMechanicalSystemsLoader _mechanicalSystemsLoader;
    private readonly MechanicalSystemDefinition _mechanicalSystemDefinition;

    private readonly IWriteVersionInfo _versionWriter;

    public SpindleWithLoadPointsDeviceFactory(IPropertyPersistence propertyPersistence, INameService nameService, IMechanicalSystemsLoader mechanicalSystemsLoader, MechanicalSystemDefinition mechanicalSystemDefinition, IWriteVersionInfo versionWriter)
    {
        _propertyPersistence = propertyPersistence;
        _nameService = nameService;
        _mechanicalSystemsLoader = mechanicalSystemsLoader;
        _mechanicalSystemDefinition = mechanicalSystemDefinition;
        _versionWriter = versionWriter;
    }

    /// <summary>
    /// A null group gives null without creating anything; so does a null result from the group's
    /// own CreateDevice.
    /// </summary>
    public override IDevice CreateDevice(IGroup project, string name)
    {
        if (project == null)
        {
            return null;
        }

        // The name argument is overwritten here, so every device starts from this base name.
        name = "Sizer_ID_LoadSelector_SpindleWithLoadPoints";
        if (_nameService != null)
        {
            // Without a name service the base name is used unchanged, whether or not it is already
            // taken.
            name = _nameService.CreateName(project, name);
        }

        // The device type is passed as the string form of the type Guid.
        var newDevice = project.CreateDevice(Guids4Plugin.SpindleWithLoadPointsDeviceTypeId.ToString(), name);
        if (newDevice != null)
        {
            SetDefaultPropertiesForDevice(newDevice);
        }

        return newDevice;
    }

    private void SetDefaultPropertiesForDevice(IDevice device)
    {
        // One accessor is shared by the mechanical system and load cycle persistences created
        // below, so both write into the same property persistence.
        IPersistenceAccessor persistenceAccessor = new PersistenceAccessor();
        persistenceAccessor.Set(_propertyPersistence);

        // Only used at the end as the key for SetBaseMechName; it is built from the same id the
        // other writes use.
        var sizerLoadCycle = new SizerLoadCycle(device.Id);
        var mechSystemPersistence = new MechanicalSystemPersistence(persistenceAccessor);
        // The mechanical defaults come from the definition given to the constructor and are
        // stamped by the shared version writer.
        new MechanicalSystemDefaultPropertySetter(mechSystemPersistence, _versionWriter).SetDefaultProperties(device.Id, _mechanicalSystemDefinition);

        var sizerMechanicalSystem = new SizerMechanicalSystem(device.Id);
        // Written after the mechanical defaults and keyed by the same device id.
        SetInertiaCalculators(sizerMechanicalSystem, mechSystemPersistence);

        var loadCyclePersistence = new LoadCyclePersistence(persistenceAccessor);
        // The load characteristic is set to OnlyLoadPoints.
        new LoadDefaultPropertySetter(loadCyclePersistence, _versionWriter, null)
            .SetDefaultPropertiesForLoadCharacteristicDevice(device.Id, PersistedCharacteristicType.OnlyLoadPoints);

        // The base mech name is written last, through the load cycle persistence.
        loadCyclePersistence.SetBaseMechName(sizerLoadCycle, "SpindleWithLoadPoints");
    }

    /// <summary>
    /// Writes default-constructed units and empty data lists under separate spindle and tool keys,
    /// so the device starts with both inertia calculators empty.
    /// </summary>
    private void SetInertiaCalculators(SizerMechanicalSystem sizerMechanicalSystem, IMechanicalSystemPersistence mechSystemPersistence)
    {
        mechSystemPersistence.SetGeneralInertiaEditorUnits(sizerMechanicalSystem, "SpindleInertiaCalculatorUnits", MechanicalSystemPersistenceMapper.ToPersisted(new GeneralInertiaEditorUnits()));
        mechSystemPersistence.SetGeneralInertiaEditorUnits(sizerMechanicalSystem, "ToolInertiaCalculatorUnits", MechanicalSystemPersistenceMapper.ToPersisted(new GeneralInertiaEditorUnits()));
        mechSystemPersistence.SetGeneralInertiaData(sizerMechanicalSystem, "SpindleInertiaCalculatorData", new List<PersistedGeneralInertiaData>());
        mechSystemPersistence.SetGeneralInertiaData(sizerMechanicalSystem, "ToolInertiaCalculatorData", new List<PersistedGeneralInertiaData>());
    }
}
