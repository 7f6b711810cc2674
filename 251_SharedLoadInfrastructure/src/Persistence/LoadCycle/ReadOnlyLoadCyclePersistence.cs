/*
 * Reads the persisted settings of a sizer load cycle through an injected read-only property store.
 * Each getter passes the load cycle and a fixed property key to the store, reading a plain string
 * or deserializing a typed object. Some keys are shared across getters, so the same stored value
 * can be read as different types. The class keeps no state besides the store.
 */
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Load.Infrastructure.Interfaces.Persistence;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle;
using Shared.Load.Infrastructure.Interfaces.Persistence.LoadCycle;
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;
using System.Collections.Generic;
using System.Globalization;

namespace Shared.Load.Infrastructure.Persistence.LoadCycle;

/// <summary>
/// Nothing here writes; every value comes from the property store supplied to the constructor.
/// </summary>
public class ReadOnlyLoadCyclePersistence(IReadOnlyPropertyPersistence propertyPersistence) 
    : IReadOnlyLoadCyclePersistence
{
    private readonly IReadOnlyPropertyPersistence _readOnlyPropertyPersistence = propertyPersistence;

    public string GetDeviceTypeId(SizerLoadCycle sizerLoadCycle) 
        => _readOnlyPropertyPersistence.ReadString(sizerLoadCycle, "DeviceTypeId");

    public PersistedLoadCycleData GetLoadCycleData(SizerLoadCycle sizerLoadCycle) 
        => _readOnlyPropertyPersistence.ReadObject<PersistedLoadCycleData>(sizerLoadCycle, "LoadCycleData");

    /// <summary>
    /// The "MechSystemEditorSignificance" key is also read by GetConstantLoadEditorSignificance, so
    /// callers pick the getter whose type matches what the load cycle holds.
    /// </summary>
    public PersistedLoadCycleEditorSignificance GetMechanicalSystemEditorSignificance(SizerLoadCycle sizerLoadCycle) 
        => _readOnlyPropertyPersistence.ReadObject<PersistedLoadCycleEditorSignificance>(sizerLoadCycle, "MechSystemEditorSignificance");

    public PersistedConstantLoadData GetConstantLoadData(SizerLoadCycle sizerLoadCycle)
        => _readOnlyPropertyPersistence.ReadObject<PersistedConstantLoadData>(sizerLoadCycle, "MechSystemEditorConstantLoad");

    public PersistedConstantLoadEditorSignificance GetConstantLoadEditorSignificance(SizerLoadCycle sizerLoadCycle)
        => _readOnlyPropertyPersistence.ReadObject<PersistedConstantLoadEditorSignificance>(sizerLoadCycle, "MechSystemEditorSignificance");

    public double? GetGearboxRatio(SizerLoadCycle sizerLoadCycle)
    {
        // The ratio is stored as text, so a missing value and an unparsable one both end up as
        // null.
        string? ratioAsString = _readOnlyPropertyPersistence.ReadString(sizerLoadCycle, "AuxiliaryGearboxRatio");
        if (ratioAsString == null)
        {
            return null;
        }
        // The invariant culture with NumberStyles.Float accepts a point decimal separator, a sign
        // and an exponent but not thousands separators, so "2.5" gives 2.5, "1e3" gives 1000, and
        // "2,5" fails and returns null.
        if (double.TryParse(ratioAsString, NumberStyles.Float, CultureInfo.InvariantCulture, out double ratio))
        {
            return ratio;
        }
        return null;
    }

    public PersistedLoadCycleEditorMaxLimits GetLoadCycleEditorMaxLimits(SizerLoadCycle sizerLoadCycle)
        => _readOnlyPropertyPersistence.ReadObject<PersistedLoadCycleEditorMaxLimits>(sizerLoadCycle, "MechSystemEditorMaxLimits");

    /// <summary>
    /// Three getters share the "MechSystemEditorUnits" key, each deserializing it as a different
    /// units type.
    /// </summary>
    public PersistedLoadCycleEditorTableUnits GetLoadCycleEditorTableUnits(SizerLoadCycle sizerLoadCycle)
        => _readOnlyPropertyPersistence.ReadObject<PersistedLoadCycleEditorTableUnits>(sizerLoadCycle, "MechSystemEditorUnits");

    public PersistedConstantLoadEditorUnits GetConstantLoadEditorUnits(SizerLoadCycle sizerLoadCycle)
        => _readOnlyPropertyPersistence.ReadObject<PersistedConstantLoadEditorUnits>(sizerLoadCycle, "MechSystemEditorUnits");

    public string? GetImportedFilename(SizerLoadCycle sizerLoadCycle)
        => _readOnlyPropertyPersistence.ReadString(sizerLoadCycle, "ImportedFilename");

    public string? GetBaseMechName(SizerLoadCycle sizerLoadCycle)
       => _readOnlyPropertyPersistence.ReadString(sizerLoadCycle, "MechSysDefinitionName");

    /// <summary>
    /// Gear parameter values and their user units are kept under separate keys as two lists.
    /// </summary>
    public List<PersistedProjectGearParameterValues>? GetGearValues(SizerLoadCycle sizerLoadCycle)
        => _readOnlyPropertyPersistence.ReadObject<List<PersistedProjectGearParameterValues>>(sizerLoadCycle, "MechGearValues");

    public List<PersistedProjectGearUnit>? GetGearUserUnits(SizerLoadCycle sizerLoadCycle)
        => _readOnlyPropertyPersistence.ReadObject<List<PersistedProjectGearUnit>>(sizerLoadCycle, "MechGearUserUnits");
    public PersistedLoadCharacteristicEditorUnits? GetLoadCharacteristicEditorUnits(SizerLoadCycle sizerLoadCycle)
        => _readOnlyPropertyPersistence.ReadObject<PersistedLoadCharacteristicEditorUnits>(sizerLoadCycle, "MechSystemEditorUnits");

    /// <summary>
    /// The load characteristic data has its own key, while its units come from the shared units
    /// key.
    /// </summary>
    public PersistedLoadCharacteristicData? GetLoadCharacteristicData(SizerLoadCycle sizerLoadCycle)
        => _readOnlyPropertyPersistence.ReadObject<PersistedLoadCharacteristicData>(sizerLoadCycle, "MechSystemEditorLoadCharacteristic");
}
