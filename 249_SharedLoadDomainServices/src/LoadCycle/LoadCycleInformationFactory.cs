/*
 * Builds a MechanicalSystemInformation record for one axis from load cycle data. Create derives
 * the parameter list from the load cycle and the mechanical system definition. It also takes the
 * load's validity flag and passes the stored axis id, transmission and import and constant-load
 * flags through unchanged. Clone and the equality members treat all six constructor values as the
 * factory's identity.
 */
using System;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.DomainServices.Interfaces.DomainClasses;
using Shared.Load.DomainServices.MechanicalSystems;

namespace Shared.Load.DomainServices.LoadCycle;

public sealed class LoadCycleInformationFactory(string axisId, MechanicalSystemDefinition mechanicalSystemDefinition, Transmission transmission, LoadCycleData loadCycleData, bool isLoadCycleImport, bool isConstantLoad)
: IMechanicalSystemInformationFactory, IEquatable<LoadCycleInformationFactory>
{
    private readonly string _axisId = axisId;
    private readonly MechanicalSystemDefinition _mechanicalSystemDefinition = mechanicalSystemDefinition;
    private readonly Transmission _transmission = transmission;
    private readonly LoadCycleData _loadCycleData = loadCycleData;
    private readonly bool _isLoadCycleImport = isLoadCycleImport;
    private readonly bool _isConstantLoad = isConstantLoad;

    public MechanicalSystemInformation Create()
    {
        // ToList runs the helper's sequence once here, so the record holds a fixed list and not a
        // deferred query.
        var parameters = MechanicalSystemCalculationHelper.GetParametersForLoadCycle(_loadCycleData,_mechanicalSystemDefinition).ToList();

        return new MechanicalSystemInformation(
            _axisId,
            _mechanicalSystemDefinition,
            parameters,
            _transmission,
            _loadCycleData,
            _loadCycleData?.Load?.IsValid ?? false,
            _isLoadCycleImport,
            _isConstantLoad,
            null!);
    }

    public IMechanicalSystemInformationFactory Clone()
    {
        // The axis id and both flags are passed as they are. The three domain objects go through
        // CloneSafe.
        return new LoadCycleInformationFactory(
            _axisId,
            _mechanicalSystemDefinition.CloneSafe(),
            _transmission.CloneSafe(),
            _loadCycleData.CloneSafe(),
            _isLoadCycleImport,
            _isConstantLoad
        );
    }

    public override bool Equals(object? obj) => Equals(obj as LoadCycleInformationFactory);

    public bool Equals(LoadCycleInformationFactory? other)
    {
        if (other == null) return false;
        // String == is an ordinal, case-sensitive comparison, so ids that differ only in case
        // count as different factories.
        if (_axisId != other._axisId) return false;
        // ObjectsEqual is used for the domain objects, and the checks stop at the first mismatch.
        if (!_mechanicalSystemDefinition.ObjectsEqual(other._mechanicalSystemDefinition)) return false;
        if (!_transmission.ObjectsEqual(other._transmission)) return false;
        if (!_loadCycleData.ObjectsEqual(other._loadCycleData)) return false;
        if (_isLoadCycleImport != other._isLoadCycleImport) return false;
        if (_isConstantLoad != other._isConstantLoad) return false;
        return true;
    }

    public override int GetHashCode() =>
        HashCode.Combine(_axisId, _mechanicalSystemDefinition, _transmission, _loadCycleData, _isLoadCycleImport, _isConstantLoad);
}
