/*
 * Extends IReadOnlyMechanicalSystem and ITransmission with writers for what the read side exposes
 * through TryGet. These cover parameter, selector and unit values, object editor and inertia
 * calculator data, radial force data, and the validation state and result.
 */
using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons;
using Shared.Load.ApplicationServices.MechanicalSystems.VS_ValidateMechanicalSystem;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks;
using Siemens.Sizer.UnitHandling.Ids;

namespace Shared.Load.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read and write access to a mechanical system device; each Set returns whether a value was written.
/// </summary>
public interface IMechanicalSystem : IReadOnlyMechanicalSystem, ITransmission
{
    bool SetParameterValue(ParameterValue parameterValue);

    /// <summary>
    /// The parameter list and the unit dictionary are passed with the selector name and value, so
    /// all of them are written in the same call.
    /// </summary>
    bool SetSelectorValue(string name, string selectorValue, List<ParameterValue> updatedParameterList, Dictionary<string, UnitId> units);

    bool SetUnitValue(string parameterName, UnitId unitId);

    bool SetObjectEditorData(IList<ParameterValue> parameterValues, IList<ObjectData> objects, ObjectEditorUnits units);

    bool SetInertiaCalculatorData(IList<GeneralInertiaData> data, GeneralInertiaEditorUnits units, ParameterValue sumInertia);

    bool SetMechanicalSystemValidationResult(ValidateMechanicalSystemResult result);

    /// <summary>
    /// Unlike the data setters, this state setter and the two Delete methods return void, so
    /// callers get no written-or-not answer from them.
    /// </summary>
    void SetMechanicalSystemValidationState(ValidationState validationState);

    void DeleteMechanicalSystemValidationState();

    void DeleteMechanicalSystemValidationResult();

    bool SetRadialForceData(ExternalRadialForceData externalRadialForceData, ExternalRadialForceUnits externalRadialForceUnits);
}
