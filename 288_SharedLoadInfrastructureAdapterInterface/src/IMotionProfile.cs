using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Load.ApplicationServices.MotionProfile.VS_ValidateMotionProfile;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;

namespace Shared.Load.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read and write access to a motion profile device.
/// </summary>
public interface IMotionProfile : IReadOnlyMotionProfile
{
    bool SetMotionProfile(Shared.Load.DomainModel.MotionProfile.MotionProfile motionProfile, IList<AdditionalOption> selectedItems);

    bool SetAdditionalValuesSelection(IList<AdditionalOption> selectedItems);

    bool SetUnitsForMotionProfile(MotionProfileTableUnits units);

    void SetMotionProfileValidationState(ValidationState validationState);

    void SetMotionProfileValidationResult(ValidationResult validationResult, ValidateMotionProfileResult validateMotionProfileResult);

    bool SetElectricalBrakingRampData(ElectricalBrakingRampData brakingRampData);

    void DeleteElectricalBrakingRampData();

    bool SetBrakingRequirementsUnitsForMotionProfile(MotionProfileBrakingRequirementsUnits units);

    void DeleteMotionProfileValidationResult();

    void DeleteMotionProfileValidationState();

    /// <summary>
    /// Stores the brake hint for the given profile so that listeners of the storage are told.
    /// </summary>
    void TriggerBrakeHintMessageInStorage(Shared.Load.DomainModel.MotionProfile.MotionProfile motionProfile);
}
