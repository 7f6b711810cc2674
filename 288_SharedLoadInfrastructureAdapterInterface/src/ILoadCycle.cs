using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;

namespace Shared.Load.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read and write access to a load cycle device.
/// </summary>
public interface ILoadCycle : IReadOnlyLoadCycle, ITransmission
{
    void SetDiscretizationValidationState(ValidationState validationState);

    void SetDiscretizationValidationResult(ValidationResult validationResult);

    void DeleteDiscretizationValidationResult();

    void SetLoadCycleDataAndSignificance(LoadCycleData loadCycle, LoadCycleEditorSignificance significance);

    void SetLoadCycleEditorMaxLimitsAndSignificance(LoadCycleEditorMaxLimits maxLimits, LoadCycleEditorSignificance significance);

    void SetLoadCycleEditorTableUnits(LoadCycleEditorTableUnits units);

    void SetLoadCycleData(LoadCycleData loadCycle, string filename = null);

    /// <summary>
    /// Stores the brake hint for the given load cycle so that listeners of the storage are told.
    /// </summary>
    void TriggerBrakeHintMessageInStorage(LoadCycleData loadCycle);

    void SetLastValidDiscretizedLoad(DiscretizedLoad discretized);

    /// <summary>Stores the constant-load editor's data with the load cycle made from it (172's constant-load controller).</summary>
    void SetConstantLoadEditorData(ConstantLoadData constantLoadData, LoadCycleData loadCycle, ConstantLoadEditorSignificance significance);

    void SetConstantLoadEditorTableUnits(ConstantLoadEditorUnits units);

    /// <summary>Stores the load characteristic that 172's editor changed.</summary>
    void SetLoadCharacteristicEditorData(LoadCharacteristicData loadCharacteristicData);

    void SetLoadCharacteristicTableUnits(LoadCharacteristicEditorUnits units);
}
