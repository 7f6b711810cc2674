/*
 * Write side of the load-cycle store. Each setter takes a SizerLoadCycle that names the load cycle
 * to write, plus the value for one aspect of it: cycle or constant-load data, editor significance,
 * units, limits, gear data or the imported file name. It extends IReadOnlyLoadCyclePersistence, so
 * one implementation serves both reads and writes. Code that only reads can be given the narrower
 * interface. Most setters have a getter there with the same data type, through which the stored
 * value is read back.
 */
using System.Collections.Generic;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle;
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.LoadCycle;

public interface ILoadCyclePersistence : IReadOnlyLoadCyclePersistence
{
    void SetLoadCycleData(SizerLoadCycle sizerLoadCycle, PersistedLoadCycleData loadCycleData);

    /// <summary>
    /// The matching read is GetMechanicalSystemEditorSignificance, which returns the same
    /// PersistedLoadCycleEditorSignificance type.
    /// </summary>
    void SetLoadCycleEditorSignificance(SizerLoadCycle sizerLoadCycle,
        PersistedLoadCycleEditorSignificance loadCycleEditorSignificance);

    void SetConstantLoadData(SizerLoadCycle sizerLoadCycle, PersistedConstantLoadData constantLoadData);

    void SetConstantLoadEditorSignificance(SizerLoadCycle sizerLoadCycle,
        PersistedConstantLoadEditorSignificance constantLoadEditorSignificance);

    /// <summary>
    /// Takes a plain double, whereas GetGearboxRatio returns double?, so this setter has no way to
    /// record an absent ratio even though a read can report one.
    /// </summary>
    void SetGearboxRatio(SizerLoadCycle sizerLoadCycle, double gearboxRatio);

    void SetLoadCycleEditorMaxLimits(SizerLoadCycle sizerLoadCycle,
        PersistedLoadCycleEditorMaxLimits loadCycleEditorMaxLimits);

    void SetLoadCycleEditorTableUnits(SizerLoadCycle sizerLoadCycle,
        PersistedLoadCycleEditorTableUnits loadCycleEditorTableUnits);

    void SetConstantLoadEditorUnits(SizerLoadCycle sizerLoadCycle,
        PersistedConstantLoadEditorUnits constantLoadEditorUnits);

    void SetImportedFilename(SizerLoadCycle sizerLoadCycle, string filename);
    /// <summary>
    /// Clears what SetImportedFilename stored without supplying a replacement; it is the only
    /// delete member on this interface.
    /// </summary>
    void DeleteImportedFilename(SizerLoadCycle sizerLoadCycle);
    void SetBaseMechName(SizerLoadCycle sizerLoadCycle, string mechName);
    void SetGearValues(SizerLoadCycle sizerLoadCycle, List<PersistedProjectGearParameterValues> gearValues);
    void SetGearUserUnits(SizerLoadCycle sizerLoadCycle, List<PersistedProjectGearUnit> gearUserUnits);

    void SetLoadCharacteristicEditorUnits(SizerLoadCycle sizerLoadCycle,
        PersistedLoadCharacteristicEditorUnits loadCharacteristicEditorUnits);

    void SetLoadCharacteristicData(SizerLoadCycle sizerLoadCycle, PersistedLoadCharacteristicData loadCharacteristicData);
}
