/*
 * Writes the initial persisted state of a new load device through ILoadCyclePersistence, with one
 * public entry point per device kind: constant load, load characteristic, load cycle and load
 * cycle import. Each entry point wraps the device id in a fresh SizerLoadCycle, runs a fixed
 * sequence of private helpers and persistence setters, and stamps the current version last. Gear
 * defaults come from GearPropertySetter: a default Transmission is built from the mechanical
 * system definition for a device type id and name. It is then split into project gear values and
 * units and mapped to persisted form. The load characteristic path writes no gear values or units.
 */
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle;
using Shared.Load.Infrastructure.Interfaces.Persistence.LoadCycle;
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;
using Shared.Load.Infrastructure.Interfaces.PropertySetters;

namespace Shared.Load.Infrastructure.PropertySetters
{
    /// <summary>
    /// The injected persistence, version writer and mechanical systems loader are held read-only,
    /// and every entry point uses them.
    /// </summary>
    public class LoadDefaultPropertySetter : ILoadCycleDefaultPropertySetter
    {
        private readonly ILoadCyclePersistence _persistence;
        private readonly IWriteVersionInfo _writeVersionInfo;
        private readonly IMechanicalSystemsLoader _mechanicalSystemsLoader;
        /// <summary>
        /// Exposes the constant load device type id as a string; none of this class's own methods
        /// read it.
        /// </summary>
        public static string DeviceTypeId => Guids4Plugin.ConstantLoadDeviceTypeId.ToString();

        public LoadDefaultPropertySetter(ILoadCyclePersistence persistence, IWriteVersionInfo writeVersionInfo,
            IMechanicalSystemsLoader mechanicalSystemsLoader)
        {
            _persistence = persistence;
            _writeVersionInfo = writeVersionInfo;
            _mechanicalSystemsLoader = mechanicalSystemsLoader;
        }

        /// <summary>
        /// Sets a gearbox ratio of 1 and empty load cycle data. It then writes empty constant load
        /// data, editor units and significance, followed by gear defaults for the "Constant load"
        /// definition, which also sets the base mech name.
        /// </summary>
        public void SetDefaultPropertiesForConstantLoadDevice(string deviceId)
        {
            SizerLoadCycle sizerLoadCycle = new SizerLoadCycle(deviceId);

            SetCommonProperties(sizerLoadCycle);
            _persistence.SetConstantLoadData(sizerLoadCycle, new PersistedConstantLoadData());
            _persistence.SetConstantLoadEditorUnits(sizerLoadCycle, new PersistedConstantLoadEditorUnits());
            _persistence.SetConstantLoadEditorSignificance(sizerLoadCycle, new PersistedConstantLoadEditorSignificance());

            // The name passed here serves both as the definition lookup key and as the stored base
            // mech name.
            SetMechanicalSystemProperties(sizerLoadCycle, Guids4Plugin.ConstantLoadDeviceTypeId.ToString(), "Constant load");

            SetVersionInfo(sizerLoadCycle);
        }

        /// <summary>
        /// When defaultType is null, the characteristic type stays at the data model's default. In
        /// every case the data starts with exactly one additional load point.
        /// </summary>
        public void SetDefaultPropertiesForLoadCharacteristicDevice(string deviceId, PersistedCharacteristicType? defaultType)
        {
            SizerLoadCycle sizerLoadCycle = new SizerLoadCycle(deviceId);

            SetCommonImportProperties(sizerLoadCycle);
            _persistence.SetLoadCharacteristicData(sizerLoadCycle, GetPersistedDefaultLoadCharacteristicData(defaultType));
            _persistence.SetLoadCharacteristicEditorUnits(sizerLoadCycle,
                new PersistedLoadCharacteristicEditorUnits());
            _persistence.SetBaseMechName(sizerLoadCycle, "Load characteristic");

            SetVersionInfo(sizerLoadCycle);
        }

        /// <summary>
        /// Writes common data (ratio 1, empty imported filename, default load cycle data), then the
        /// editor limits, table units, significance and base mech name "Load cycle", and finally
        /// the gear defaults from the load cycle device type definition.
        /// </summary>
        public void SetDefaultPropertiesForLoadCycleDevice(string deviceId)
        {
            SizerLoadCycle sizerLoadCycle = new SizerLoadCycle(deviceId);

            SetCommonPropertiesWithGears(sizerLoadCycle);
            SetLoadCycleSpecificProperties(sizerLoadCycle);
            SetGearProperties(sizerLoadCycle, Guids4Plugin.LoadCycleDeviceTypeId.ToString(), "Load cycle");

            SetVersionInfo(sizerLoadCycle);
        }

        /// <summary>
        /// Unlike the load cycle device, an import gets only default editor max limits, with no
        /// table units or significance, plus its own base mech name and gear definition.
        /// </summary>
        public void SetDefaultPropertiesForLoadCycleImport(string deviceId)
        {
            SizerLoadCycle sizerLoadCycle = new SizerLoadCycle(deviceId);

            SetCommonPropertiesWithGears(sizerLoadCycle);

            _persistence.SetLoadCycleEditorMaxLimits(sizerLoadCycle,
                LoadCyclePersistenceMapper.ToPersisted(new LoadCycleEditorMaxLimits()));
            _persistence.SetBaseMechName(sizerLoadCycle, "Load cycle import");
            SetGearProperties(sizerLoadCycle, Guids4Plugin.LoadCycleImportDeviceTypeId.ToString(), "Load cycle import");

            SetVersionInfo(sizerLoadCycle);
        }

        /// <summary>
        /// Differs from SetCommonPropertiesWithGears in two ways: it writes a new, unmapped
        /// PersistedLoadCycleData and does not set an imported filename.
        /// </summary>
        private void SetCommonProperties(SizerLoadCycle sizerLoadCycle)
        {
            _persistence.SetGearboxRatio(sizerLoadCycle, 1);
            _persistence.SetLoadCycleData(sizerLoadCycle, new PersistedLoadCycleData());
        }

        private void SetCommonImportProperties(SizerLoadCycle sizerLoadCycle)
        {
            _persistence.SetImportedFilename(sizerLoadCycle, string.Empty);
            _persistence.SetLoadCycleData(sizerLoadCycle, new PersistedLoadCycleData());
        }

        private void SetCommonPropertiesWithGears(SizerLoadCycle sizerLoadCycle)
        {
            _persistence.SetGearboxRatio(sizerLoadCycle, 1);
            _persistence.SetImportedFilename(sizerLoadCycle, string.Empty);
            // The default domain LoadCycleData goes through the mapper, so the persisted object
            // holds whatever defaults the domain type defines.
            _persistence.SetLoadCycleData(sizerLoadCycle,
                LoadCyclePersistenceMapper.ToPersisted(new LoadCycleData()));
        }

        private void SetLoadCycleSpecificProperties(SizerLoadCycle sizerLoadCycle)
        {
            _persistence.SetLoadCycleEditorMaxLimits(sizerLoadCycle,
                LoadCyclePersistenceMapper.ToPersisted(new LoadCycleEditorMaxLimits()));
            _persistence.SetLoadCycleEditorTableUnits(sizerLoadCycle,
                LoadCyclePersistenceMapper.ToPersisted(new LoadCycleEditorTableUnits()));
            _persistence.SetLoadCycleEditorSignificance(sizerLoadCycle,
                LoadCyclePersistenceMapper.ToPersisted(new LoadCycleEditorSignificance()));
            _persistence.SetBaseMechName(sizerLoadCycle, "Load cycle");
        }

        /// <summary>
        /// Performs the same gear writes as SetGearProperties and also stores mechName as the base
        /// mech name. The callers of SetGearProperties set that name themselves beforehand.
        /// </summary>
        private void SetMechanicalSystemProperties(SizerLoadCycle sizerLoadCycle, string deviceTypeId, string mechName)
        {
            _persistence.SetBaseMechName(sizerLoadCycle, mechName);

            var transmissionDefault = GearPropertySetter.GetTransmissionDefault(deviceTypeId, _mechanicalSystemsLoader, mechName);
            var valueList = GearPropertySetter.GetProjectGearsFromTransmission(transmissionDefault).Select(x => LoadPersistenceMapper.ToPersisted(x)).ToList();
            var unitList = GearPropertySetter.GetProjectGearUnitsFromTransmission(transmissionDefault).Select(x => LoadPersistenceMapper.ToPersisted(x)).ToList();
            _persistence.SetGearValues(sizerLoadCycle, valueList);
            _persistence.SetGearUserUnits(sizerLoadCycle, unitList);
        }

        private void SetGearProperties(SizerLoadCycle sizerLoadCycle, string deviceTypeId, string mechName)
        {
            // Three steps: build the default Transmission, flatten it into project gears and
            // units, then map each item to its persisted form before writing.
            var transmissionDefault = GearPropertySetter.GetTransmissionDefault(deviceTypeId, _mechanicalSystemsLoader, mechName);
            var projectGears = GearPropertySetter.GetProjectGearsFromTransmission(transmissionDefault);
            var projectGearUnits = GearPropertySetter.GetProjectGearUnitsFromTransmission(transmissionDefault);

            _persistence.SetGearValues(sizerLoadCycle, projectGears.ConvertAll(gv => LoadPersistenceMapper.ToPersisted(gv)));
            _persistence.SetGearUserUnits(sizerLoadCycle, projectGearUnits.ConvertAll(gv => LoadPersistenceMapper.ToPersisted(gv)));
        }

        /// <summary>
        /// Each entry point calls this after its other writes.
        /// </summary>
        private void SetVersionInfo(SizerLoadCycle sizerLoadCycle)
        {
            _writeVersionInfo.SetCurrentSizerVersion(sizerLoadCycle);
        }

        /// <summary>
        /// For example, with type null the result is a PersistedLoadCharacteristicData with a
        /// default CharacteristicType and one empty PersistedAdditionalLoadPoint. With a given
        /// type, only CharacteristicType differs.
        /// </summary>
        private static PersistedLoadCharacteristicData GetPersistedDefaultLoadCharacteristicData(PersistedCharacteristicType? type)
        {
            var persisted = type == null ? new PersistedLoadCharacteristicData() : new PersistedLoadCharacteristicData()
            {
                CharacteristicType = type.Value,
            };
            persisted.AdditionalLoadPoints.Add(new PersistedAdditionalLoadPoint());
            return persisted;
        }
    }
}
