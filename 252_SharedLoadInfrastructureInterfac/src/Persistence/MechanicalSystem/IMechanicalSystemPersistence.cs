/*
 * Write side of the mechanical-system store. Each setter names its target through a
 * SizerMechanicalSystem and stores one aspect of it, such as parameter, selector or unit values,
 * object editor data, general inertia data, radial force data or gear values. It extends
 * IReadOnlyMechanicalSystemPersistence, whose getters return the same data types. Collections go
 * in as IList or Dictionary.
 */
using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MechanicalSystem;
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.MechanicalSystem;

public interface IMechanicalSystemPersistence : IReadOnlyMechanicalSystemPersistence
{
    void SetParameterValues(SizerMechanicalSystem sizerMechanicalSystem,
        IList<PersistedProjectParameterValue> parameterValues);

    void SetSelectorValues(SizerMechanicalSystem sizerMechanicalSystem,
        Dictionary<string, string> selectorValues);

    void SetUnitValues(SizerMechanicalSystem sizerMechanicalSystem,
        Dictionary<string, PersistedUnitId> unitValues);

    void SetObjectEditorData(SizerMechanicalSystem sizerMechanicalSystem,
        IList<PersistedObjectData> objectEditorData);

    void SetObjectEditorUnits(SizerMechanicalSystem sizerMechanicalSystem,
        PersistedObjectEditorUnits objectEditorUnits);

    /// <summary>
    /// keyOfData lets one mechanical system hold several general inertia lists side by side;
    /// GetGeneralInertiaData takes the same key to address a list.
    /// </summary>
    void SetGeneralInertiaData(SizerMechanicalSystem sizerMechanicalSystem,
        string keyOfData,
        IList<PersistedGeneralInertiaData> generalInertiaData);

    /// <summary>
    /// Units get their own key, keyOfUnits, passed separately from keyOfData, so each is stored and
    /// looked up under its own key.
    /// </summary>
    void SetGeneralInertiaEditorUnits(SizerMechanicalSystem sizerMechanicalSystem,
        string keyOfUnits,
        PersistedGeneralInertiaEditorUnits generalInertiaEditorUnits);

    void SetRadialForceData(SizerMechanicalSystem sizerMechanicalSystem,
        PersistedExternalRadialForceData radialForceData);

    void SetRadialForceUnits(SizerMechanicalSystem sizerMechanicalSystem,
        PersistedExternalRadialForceUnits radialForceUnits);

    void SetBaseMechName(SizerMechanicalSystem sizerMechanicalSystem, string mechName);
    void SetGearValues(SizerMechanicalSystem sizerMechanicalSystem, IList<PersistedProjectGearParameterValues> gearValues);
    void SetGearUserUnits(SizerMechanicalSystem sizerMechanicalSystem, IList<PersistedProjectGearUnit> gearUserUnits);
}
