/*
 * Reads the stored settings of one mechanical system from the project's read-only property store.
 * Each getter passes the SizerMechanicalSystem and a property name to one of two private helpers,
 * which forward to IReadOnlyPropertyPersistence. ReadString serves the device type id and base
 * mechanism name, and ReadObject<T> serves everything else. Most getters return a nullable type,
 * so a caller should be prepared for null. MechanicalSystemPersistence derives from this class and
 * writes under the same names.
 */
using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MechanicalSystem;
using Shared.Load.Infrastructure.Interfaces.Persistence.MechanicalSystem;
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;

namespace Shared.Load.Infrastructure.Persistence.MechanicalSystem;

public class ReadOnlyMechanicalSystemPersistence : IReadOnlyMechanicalSystemPersistence
{
    /// <summary>
    /// Holds the store passed to the constructor; the derived MechanicalSystemPersistence keeps its
    /// own reference to the same object for writing.
    /// </summary>
    private IReadOnlyPropertyPersistence PropertyPersistence { get; }

    public ReadOnlyMechanicalSystemPersistence(IReadOnlyPropertyPersistence propertyPersistence)
    {
        PropertyPersistence = propertyPersistence;
    }

    /// <summary>
    /// DeviceTypeId has no setter in MechanicalSystemPersistence; it is only read here.
    /// </summary>
    public string GetDeviceTypeId(SizerMechanicalSystem sizerMechanicalSystem)
    {
        return ReadString(sizerMechanicalSystem, "DeviceTypeId");
    }

    public List<PersistedProjectParameterValue>? GetParameterValues(SizerMechanicalSystem sizerMechanicalSystem)
    {
        return ReadObject<List<PersistedProjectParameterValue>>(sizerMechanicalSystem, "MechParameterValues");
    }

    public Dictionary<string, string>? GetSelectorValues(SizerMechanicalSystem sizerMechanicalSystem)
    {
        return ReadObject<Dictionary<string, string>?>(sizerMechanicalSystem, "MechSelectorValues");
    }

    public Dictionary<string, PersistedUnitId>? GetUnitValues(SizerMechanicalSystem sizerMechanicalSystem)
    {
        return ReadObject<Dictionary<string, PersistedUnitId>?>(sizerMechanicalSystem, "MechUnitValues");
    }

    public List<PersistedObjectData>? GetObjectEditorData(SizerMechanicalSystem sizerMechanicalSystem)
    {
        return ReadObject<List<PersistedObjectData>>(sizerMechanicalSystem, "ObjectEditorData");
    }

    public PersistedObjectEditorUnits? GetObjectEditorUnits(SizerMechanicalSystem sizerMechanicalSystem)
    {
        return ReadObject<PersistedObjectEditorUnits>(sizerMechanicalSystem, "ObjectEditorUnits");
    }

    /// <summary>
    /// keyOfData is the property name, so it must equal the key given to SetGeneralInertiaData for
    /// the same list.
    /// </summary>
    public List<PersistedGeneralInertiaData>? GetGeneralInertiaData(SizerMechanicalSystem sizerMechanicalSystem, string keyOfData)
    {
        return ReadObject<List<PersistedGeneralInertiaData>>(sizerMechanicalSystem, keyOfData);
    }

    /// <summary>
    /// keyOfUnits is the property name and must equal the key passed to
    /// SetGeneralInertiaEditorUnits.
    /// </summary>
    public PersistedGeneralInertiaEditorUnits GetGeneralInertiaEditorUnits(SizerMechanicalSystem sizerMechanicalSystem, string keyOfUnits)
    {
        return ReadObject<PersistedGeneralInertiaEditorUnits>(sizerMechanicalSystem, keyOfUnits);
    }

    public PersistedExternalRadialForceData? GetRadialForceData(SizerMechanicalSystem sizerMechanicalSystem)
    {
        return ReadObject<PersistedExternalRadialForceData>(sizerMechanicalSystem, "ExtendedCheckRadialforceData");
    }

    public PersistedExternalRadialForceUnits? GetRadialForceUnits(SizerMechanicalSystem sizerMechanicalSystem)
    {
        return ReadObject<PersistedExternalRadialForceUnits>(sizerMechanicalSystem, "ExtendedCheckRadialforceUnits");
    }

    public string GetBaseMechName(SizerMechanicalSystem sizerMechanicalSystem)
    {
        return ReadString(sizerMechanicalSystem, "MechSysDefinitionName");
    }

    public List<PersistedProjectGearParameterValues>? GetGearValues(SizerMechanicalSystem sizerMechanicalSystem)
    {
        return ReadObject<List<PersistedProjectGearParameterValues>>(sizerMechanicalSystem, "MechGearValues");
    }

    public List<PersistedProjectGearUnit>? GetGearUserUnits(SizerMechanicalSystem sizerMechanicalSystem)
    {
        return ReadObject<List<PersistedProjectGearUnit>>(sizerMechanicalSystem, "MechGearUserUnits");
    }

    /// <summary>
    /// Every object getter reads through this one helper; T is limited to reference types, which
    /// lets the result be null.
    /// </summary>
    private T? ReadObject<T>(SizerMechanicalSystem sizerMechanicalSystem, string propertyName) where T: class
    {
        return PropertyPersistence.ReadObject<T>(sizerMechanicalSystem, propertyName);
    }

    /// <summary>
    /// Returns whatever ReadString gives, with no null or default handling added here.
    /// </summary>
    private string ReadString(SizerMechanicalSystem sizerMechanicalSystem, string propertyName)
    {
        return PropertyPersistence.ReadString(sizerMechanicalSystem, propertyName);
    }
}
