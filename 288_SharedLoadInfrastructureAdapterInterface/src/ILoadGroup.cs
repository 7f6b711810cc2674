/*
 * Extends IReadOnlyLoadGroup with writes. The four device getters are redeclared with new so that
 * they return writable interfaces. Paired Set and Delete methods store validation states and
 * results for discretization, electrical braking, radial force and load characteristics.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Load.ApplicationServices.LoadCharacteristic.VS_ValidateLoadCharacteristic;
using Shared.Load.ApplicationServices.MotionProfile.VS_ValidateElectricalBrakingRampData;

namespace Shared.Load.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read and write access to a load container.
/// </summary>
public interface ILoadGroup : IReadOnlyLoadGroup
{
    /// <summary>
    /// The new modifier hides the read-only getter: callers typed as ILoadGroup get ILoadCycle,
    /// while the same object seen as IReadOnlyLoadGroup yields IReadOnlyLoadCycle.
    /// </summary>
    new ILoadCycle GetLoadCycle();

    new ISpindleWithLoadPoints GetSpindleWithLoadPoints();

    new IMechanicalSystem GetMechanicalSystem();

    new IMotionProfile GetMotionProfile();

    void SetValidationStateForDiscretization(ValidationState validationState);

    void DeleteValidationStateForDiscretization();

    void SetElectricalBrakeValidationState(ValidationState validationState);

    void SetElectricalBrakeValidationResult(ValidationResult validationResult, ValidateElectricalBrakingRampDataResult validateElectricalBrakingRampDataResult);

    void DeleteElectricalBrakeValidationResult();

    void SetValidationStateForRadialForceData(ValidationState validationState);

    /// <summary>
    /// calculatedRadialForceData is nullable, matching the double? that
    /// GetCalculatedRadialForceData on IReadOnlyLoadGroup returns.
    /// </summary>
    void SetValidationResultForRadialForceData(ValidationResult validationResult, double? calculatedRadialForceData);

    void DeleteRadialForceValidationResult();

    void SetLoadCharacteristicsValidationState(ValidationState validationState);

    void SetLoadCharacteristicsValidationResult(ValidationResult validationResult, ValidateLoadCharacteristicResult loadCharacteristicResult);

    void DeleteLoadCharacteristicsValidationResult();
}
