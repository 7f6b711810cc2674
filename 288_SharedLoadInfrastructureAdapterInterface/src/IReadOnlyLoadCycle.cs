/*
 * Reads one load cycle device. IsLoadCycleImport, IsConstantLoad and IsLoadCharacteristic tell
 * callers which kind of device it is. The TryGet methods hand back that kind's data through out
 * parameters, with a bool reporting whether they succeeded.
 */
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;

namespace Shared.Load.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to a load cycle device (load cycle, load cycle import, constant load or load characteristic).
/// </summary>
public interface IReadOnlyLoadCycle : IReadOnlyNamedIdentifiable, IReadOnlyTransmission
{
    LoadCycleData GetLoadCycleData();

    /// <summary>
    /// Yields three values at once: the constant load data, a LoadCycleData and the editor
    /// significance; use them only when the call returns true.
    /// </summary>
    bool TryGetConstantLoadEditorData(out ConstantLoadData constantLoadData, out LoadCycleData loadCycle, out ConstantLoadEditorSignificance significance);

    bool TryGetLoadCycleAndSignificance(out LoadCycleData loadCycle, out LoadCycleEditorSignificance significance);

    bool IsLoadCycleImport();

    bool IsConstantLoad();

    bool IsLoadCharacteristic();

    LoadCycleEditorMaxLimits GetLoadCycleEditorMaxLimits();

    LoadCycleEditorTableUnits GetLoadCycleEditorTableUnits();

    ConstantLoadEditorUnits GetConstantLoadEditorUnits();

    LoadCharacteristicEditorUnits GetLoadCharacteristicEditorUnits();

    DiscretizedLoad GetLastValidDiscretizedLoad();

    string GetOpenXMLFilename();

    bool TryGetMechanicalSystemDefinition(out MechanicalSystemDefinition mechanicalSystemDefinition);

    bool TryGetLoadCharacteristicData(out LoadCharacteristicData loadCharacteristicData);
}
