/*
 * Read side of the load-cycle store. Each getter is keyed by the SizerLoadCycle passed to it and
 * returns one persisted aspect of that load cycle. ILoadCyclePersistence extends it with setters
 * for the same data types, so readers that must not change stored state can depend on this
 * interface alone.
 */
using System.Collections.Generic;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle;
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.LoadCycle;

public interface IReadOnlyLoadCyclePersistence
{
    /// <summary>
    /// ILoadCyclePersistence declares no setter for the device type id, so through these interfaces
    /// it can only be read.
    /// </summary>
    string GetDeviceTypeId(SizerLoadCycle sizerLoadCycle);
    PersistedLoadCycleData GetLoadCycleData(SizerLoadCycle sizerLoadCycle);

    PersistedLoadCycleEditorSignificance GetMechanicalSystemEditorSignificance(
        SizerLoadCycle sizerLoadCycle);

    PersistedConstantLoadData GetConstantLoadData(SizerLoadCycle sizerLoadCycle);

    PersistedConstantLoadEditorSignificance GetConstantLoadEditorSignificance(
        SizerLoadCycle sizerLoadCycle);

    /// <summary>
    /// The nullable return, unlike the double that SetGearboxRatio takes, means callers must handle
    /// a load cycle with no ratio.
    /// </summary>
    double? GetGearboxRatio(SizerLoadCycle sizerLoadCycle);

    PersistedLoadCycleEditorMaxLimits GetLoadCycleEditorMaxLimits(SizerLoadCycle sizerLoadCycle);

    PersistedLoadCycleEditorTableUnits GetLoadCycleEditorTableUnits(SizerLoadCycle sizerLoadCycle);

    PersistedConstantLoadEditorUnits GetConstantLoadEditorUnits(SizerLoadCycle sizerLoadCycle);
    string GetImportedFilename(SizerLoadCycle sizerLoadCycle);
    string GetBaseMechName(SizerLoadCycle sizerLoadCycle);
    List<PersistedProjectGearParameterValues> GetGearValues(SizerLoadCycle sizerLoadCycle);
    List<PersistedProjectGearUnit> GetGearUserUnits(SizerLoadCycle sizerLoadCycle);

    PersistedLoadCharacteristicEditorUnits GetLoadCharacteristicEditorUnits(
        SizerLoadCycle sizerLoadCycle);

    PersistedLoadCharacteristicData GetLoadCharacteristicData(SizerLoadCycle sizerLoadCycle);
}
