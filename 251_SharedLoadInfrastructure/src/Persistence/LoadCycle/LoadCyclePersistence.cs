/*
 * Writes the settings of one load cycle into the project's property store, while the reads come
 * from the ReadOnlyLoadCyclePersistence base class. Every public setter hands its value to one of
 * three private helpers. Those helpers forward the value unchanged to the IPropertyPersistence
 * taken from the accessor, keyed by the SizerLoadCycle and a property name. Objects and lists go
 * through WriteObject, while the gearbox ratio, imported file name and base mechanism name are
 * stored as strings. Several setters share a property name, so for one load cycle the last of them
 * called decides what is stored there.
 */
using System;
using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle;
using Shared.Load.Infrastructure.Interfaces.Persistence.LoadCycle;
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;

namespace Shared.Load.Infrastructure.Persistence.LoadCycle;

public class LoadCyclePersistence : ReadOnlyLoadCyclePersistence, ILoadCyclePersistence
{
    private readonly IPropertyPersistence _propertyPersistence;

    /// <summary>
    /// Current is read once here, and that same object goes both to the base class for reads and
    /// into _propertyPersistence for writes, so this instance keeps using that store for its
    /// lifetime.
    /// </summary>
    public LoadCyclePersistence(IPersistenceAccessor persistenceAccessor) : base(persistenceAccessor.Current)
    {
        _propertyPersistence = persistenceAccessor.Current;
    }

    public void SetLoadCycleData(SizerLoadCycle sizerLoadCycle, PersistedLoadCycleData loadCycleData)
    {
        WriteObject(sizerLoadCycle, "LoadCycleData", loadCycleData);
    }

    /// <summary>
    /// Stored under the same name as SetConstantLoadEditorSignificance, so on one load cycle either
    /// call replaces what the other wrote.
    /// </summary>
    public void SetLoadCycleEditorSignificance(SizerLoadCycle sizerLoadCycle, PersistedLoadCycleEditorSignificance loadCycleEditorSignificance)
    {
        WriteObject(sizerLoadCycle, "MechSystemEditorSignificance", loadCycleEditorSignificance);
    }

    public void SetConstantLoadData(SizerLoadCycle sizerLoadCycle, PersistedConstantLoadData constantLoadData)
    {
        WriteObject(sizerLoadCycle, "MechSystemEditorConstantLoad", constantLoadData);
    }

    public void SetConstantLoadEditorSignificance(SizerLoadCycle sizerLoadCycle, PersistedConstantLoadEditorSignificance constantLoadEditorSignificance)
    {
        WriteObject(sizerLoadCycle, "MechSystemEditorSignificance", constantLoadEditorSignificance);
    }

    public void SetGearboxRatio(SizerLoadCycle sizerLoadCycle, double gearboxRatio)
    {
        // Invariant culture keeps the text independent of the machine's locale: a ratio of 2.5 is
        // written as "2.5", never as "2,5".
        string dataToWrite = Convert.ToString(gearboxRatio, System.Globalization.CultureInfo.InvariantCulture);
        WriteString(sizerLoadCycle, "AuxiliaryGearboxRatio", dataToWrite);
    }

    public void SetLoadCycleEditorMaxLimits(SizerLoadCycle sizerLoadCycle, PersistedLoadCycleEditorMaxLimits loadCycleEditorMaxLimits)
    {
        WriteObject(sizerLoadCycle, "MechSystemEditorMaxLimits", loadCycleEditorMaxLimits);
    }

    /// <summary>
    /// MechSystemEditorUnits is also written by SetConstantLoadEditorUnits and
    /// SetLoadCharacteristicEditorUnits, and whichever of the three runs last for a load cycle
    /// determines the stored units.
    /// </summary>
    public void SetLoadCycleEditorTableUnits(SizerLoadCycle sizerLoadCycle, PersistedLoadCycleEditorTableUnits loadCycleEditorTableUnits)
    {
        WriteObject(sizerLoadCycle, "MechSystemEditorUnits", loadCycleEditorTableUnits);
    }

    public void SetConstantLoadEditorUnits(SizerLoadCycle sizerLoadCycle, PersistedConstantLoadEditorUnits constantLoadEditorUnits)
    {
        WriteObject(sizerLoadCycle, "MechSystemEditorUnits", constantLoadEditorUnits);
    }

    public void SetImportedFilename(SizerLoadCycle sizerLoadCycle, string filename)
    {
        WriteString(sizerLoadCycle, "ImportedFilename", filename);
    }

    /// <summary>
    /// Removes the ImportedFilename entry written by SetImportedFilename through DeleteString
    /// instead of writing an empty value.
    /// </summary>
    public void DeleteImportedFilename(SizerLoadCycle sizerLoadCycle)
    {
        DeleteString(sizerLoadCycle, "ImportedFilename");
    }

    /// <summary>
    /// Uses the same property name as MechanicalSystemPersistence.SetBaseMechName, but the value is
    /// kept on the load cycle object passed here.
    /// </summary>
    public void SetBaseMechName(SizerLoadCycle sizerLoadCycle, string mechName)
    {
        WriteString(sizerLoadCycle, "MechSysDefinitionName", mechName);
    }

    public void SetGearValues(SizerLoadCycle sizerLoadCycle, List<PersistedProjectGearParameterValues> gearValues)
    {
        WriteObject(sizerLoadCycle, "MechGearValues", gearValues);
    }

    public void SetGearUserUnits(SizerLoadCycle sizerLoadCycle, List<PersistedProjectGearUnit> gearUserUnits)
    {
        WriteObject(sizerLoadCycle, "MechGearUserUnits", gearUserUnits);
    }

    public void SetLoadCharacteristicEditorUnits(SizerLoadCycle sizerLoadCycle, PersistedLoadCharacteristicEditorUnits loadCharacteristicEditorUnits)
    {
        WriteObject(sizerLoadCycle, "MechSystemEditorUnits", loadCharacteristicEditorUnits);
    }

    /// <summary>
    /// The data may be null; it is passed to WriteObject as is, and what is stored for null is left
    /// to IPropertyPersistence.
    /// </summary>
    public void SetLoadCharacteristicData(SizerLoadCycle sizerLoadCycle, PersistedLoadCharacteristicData? loadCharacteristicData)
    {
        WriteObject(sizerLoadCycle, "MechSystemEditorLoadCharacteristic", loadCharacteristicData);
    }

    /// <summary>
    /// The class constraint keeps value types such as the gearbox ratio out of WriteObject; those
    /// are turned into text and go through WriteString instead.
    /// </summary>
    private void WriteObject<T>(SizerLoadCycle sizerLoadCycle, string propertyName, T value) where T: class
    {
        _propertyPersistence.WriteObject(sizerLoadCycle, propertyName, value);
    }

    private void WriteString(SizerLoadCycle sizerLoadCycle, string propertyName, string value)
    {
        _propertyPersistence.WriteString(sizerLoadCycle, propertyName, value);
    }

    private void DeleteString(SizerLoadCycle sizerLoadCycle, string propertyName)
    {
        _propertyPersistence.DeleteString(sizerLoadCycle, propertyName);
    }
}
