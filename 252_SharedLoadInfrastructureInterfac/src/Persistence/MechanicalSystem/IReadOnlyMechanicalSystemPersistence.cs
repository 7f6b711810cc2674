/*
 * Read side of the mechanical-system store. Each getter is keyed by the SizerMechanicalSystem
 * passed to it. IMechanicalSystemPersistence extends it with matching setters, so code that only
 * reads can take this narrower interface.
 */
using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MechanicalSystem;
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.MechanicalSystem;

public interface IReadOnlyMechanicalSystemPersistence
{
    /// <summary>
    /// IMechanicalSystemPersistence declares no setter for the device type id, so through these
    /// interfaces it can only be read.
    /// </summary>
    string GetDeviceTypeId(SizerMechanicalSystem sizerMechanicalSystem);

    List<PersistedProjectParameterValue> GetParameterValues(
        SizerMechanicalSystem sizerMechanicalSystem);

    Dictionary<string, string> GetSelectorValues(SizerMechanicalSystem sizerMechanicalSystem);

    Dictionary<string, PersistedUnitId> GetUnitValues(SizerMechanicalSystem sizerMechanicalSystem);

    List<PersistedObjectData> GetObjectEditorData(SizerMechanicalSystem sizerMechanicalSystem);

    PersistedObjectEditorUnits
        GetObjectEditorUnits(SizerMechanicalSystem sizerMechanicalSystem);

    /// <summary>
    /// Addressed by both the system and keyOfData, the same key that SetGeneralInertiaData takes.
    /// </summary>
    List<PersistedGeneralInertiaData> GetGeneralInertiaData(
        SizerMechanicalSystem sizerMechanicalSystem,
        string keyOfData);

    /// <summary>
    /// Addressed by both the system and keyOfUnits, the same key that SetGeneralInertiaEditorUnits
    /// takes.
    /// </summary>
    PersistedGeneralInertiaEditorUnits GetGeneralInertiaEditorUnits(
        SizerMechanicalSystem sizerMechanicalSystem,
        string keyOfUnits);

    PersistedExternalRadialForceData GetRadialForceData(SizerMechanicalSystem sizerMechanicalSystem);

    PersistedExternalRadialForceUnits GetRadialForceUnits(
        SizerMechanicalSystem sizerMechanicalSystem);

    string GetBaseMechName(SizerMechanicalSystem sizerMechanicalSystem);
    /// <summary>
    /// Returns concrete List types, while the matching setters accept any IList.
    /// </summary>
    List<PersistedProjectGearParameterValues> GetGearValues(SizerMechanicalSystem sizerMechanicalSystem);
    List<PersistedProjectGearUnit> GetGearUserUnits(SizerMechanicalSystem sizerMechanicalSystem);
}
