/*
 * Reads a motion profile device: the stored profile, its table and braking units, the electrical
 * braking ramp data, the selected additional options, the validation results and the assigned
 * ModelType.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Load.ApplicationServices.MotionProfile.VS_ValidateMotionProfile;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;

namespace Shared.Load.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to a motion profile device; each TryRestore/TryGet returns false when nothing is stored.
/// </summary>
public interface IReadOnlyMotionProfile : IReadOnlyNamedIdentifiable
{
    bool TryRestoreAdditionalValuesSelection(out IList<AdditionalOption> selectedItem);

    /// <summary>
    /// The type is written with its full namespace so that this name binds to the domain model
    /// MotionProfile class.
    /// </summary>
    bool TryRestoreMotionProfile(out Shared.Load.DomainModel.MotionProfile.MotionProfile motionProfile);

    /// <summary>
    /// GetValidateMotionProfileResult also returns a ValidateMotionProfileResult; this Try form
    /// reports through its bool whether a result exists.
    /// </summary>
    bool TryGetLastValidResult(out ValidateMotionProfileResult validatedResult);

    bool TryRestoreUnitsForMotionProfile(out MotionProfileTableUnits units);

    bool TryRestoreElectricalBrakingRampData(out ElectricalBrakingRampData brakingRampData);

    bool TryRestoreBrakingRequirementsUnitsForMotionProfile(out MotionProfileBrakingRequirementsUnits units);

    ModelType GetAssignedModelType();

    ValidationResult GetMotionProfileValidationResult();

    ValidateMotionProfileResult GetValidateMotionProfileResult();
}
