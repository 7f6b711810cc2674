/*
 * Reads the stored state of a mechanical system device: its definition, parameter, selector and
 * unit values, object editor and inertia calculator data, radial force data and the last
 * validation result. Every member follows the TryGet pattern with out parameters, and
 * IMechanicalSystem adds the matching setters.
 */
using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Load.ApplicationServices.MechanicalSystems.VS_ValidateMechanicalSystem;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks;
using Siemens.Sizer.UnitHandling.Ids;

namespace Shared.Load.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to a mechanical system device; each TryGet returns false when the value is not stored.
/// </summary>
public interface IReadOnlyMechanicalSystem : IReadOnlyNamedIdentifiable, IReadOnlyTransmission
{
    bool TryGetMechanicalSystemDefinition(out MechanicalSystemDefinition mechanicalSystemDefinition);

    bool TryGetParameterValues(out List<ParameterValue> parameterValues);

    /// <summary>
    /// Selector values come back as a Dictionary of string to string, and unit values as a
    /// Dictionary of string to UnitId.
    /// </summary>
    bool TryGetSelectorValues(out Dictionary<string, string> selectorValues);

    bool TryGetUnitValues(out Dictionary<string, UnitId> unitValues);

    bool TryGetObjectEditorData(out IList<ObjectData> objectDataList);

    bool TryGetObjectEditorUnits(out ObjectEditorUnits objectEditorUnits);

    /// <summary>
    /// Inertia calculator data and units are looked up by parameterName, so one mechanical system
    /// can hold separate inertia calculator entries per parameter.
    /// </summary>
    bool TryGetInertiaCalculatorData(string parameterName, out IList<GeneralInertiaData> generalInertiaEditorData);

    bool TryGetInertiaCalculatorUnits(string parameterName, out GeneralInertiaEditorUnits generalInertiaEditorUnits);

    bool TryGetValidateMechanicalSystemResult(out ValidateMechanicalSystemResult result);

    bool TryGetRadialForceData(out ExternalRadialForceData externalRadialForceData);

    bool TryGetRadialForceUnits(out ExternalRadialForceUnits externalRadialForceUnits);
}
