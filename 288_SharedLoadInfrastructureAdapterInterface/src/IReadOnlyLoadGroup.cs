/*
 * Gives read access to a load group. It has one getter per load device kind, Has...LoadType checks
 * for which kind the group holds, and getters for the validation states and results that
 * ILoadGroup writes.
 */
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Load.ApplicationServices.LoadCharacteristic.VS_ValidateLoadCharacteristic;
using Shared.Load.ApplicationServices.MotionProfile.VS_ValidateElectricalBrakingRampData;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;

namespace Shared.Load.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to a load container: its load devices and the validation data stored with it.
/// </summary>
public interface IReadOnlyLoadGroup : IReadOnlyLoad4Dimensioning, IReadOnlyNamedIdentifiable
{
    /// <summary>
    /// ILoadGroup redeclares this and the next three device getters with new, so that they return
    /// writable types.
    /// </summary>
    IReadOnlyLoadCycle GetLoadCycle();

    IReadOnlySpindleWithLoadPoints GetSpindleWithLoadPoints();

    IReadOnlyMechanicalSystem GetMechanicalSystem();

    IReadOnlyMotionProfile GetMotionProfile();

    string GetParentId();

    bool HasLoadCycleLoadType();

    bool HasMechanicalSystemLoadType();

    bool HasLoadCharacteristicsLoadType();

    bool HasSpindleWithLoadPointsLoadType();

    bool LoadIsForLinearMotor();

    ValidationState GetElectricalBrakeValidationState();

    ValidateElectricalBrakingRampDataResult GetValidateElectricalBrakeResult();

    /// <summary>
    /// Returns double?, so callers must keep a null result apart from zero.
    /// </summary>
    double? GetCalculatedRadialForceData();

    ValidateLoadCharacteristicResult GetValidateLoadCharacteristicsResult();

    LoadCharacteristicData GetLastValidLoadCharacteristicsData();

    ValidationState GetLoadCharacteristicsValidationState();
}
