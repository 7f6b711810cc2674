/*
 * Holds validation outcomes as objects whose properties are fixed at creation. One aggregate
 * gathers the optional results, and two small types each pair a load object with its validation
 * outcome.
 */
namespace Shared.Load.DomainModel;

using Common.DomainModel.Commons;
using Common.DomainModel.Commons.Load;
using Shared.Common.DomainModel.Commons.Enums;
using MechanicalSystems;
using MotionProfile;
using MotionProfile.ElectricalBrake;
using LoadCycle.DomainObjects;

/// <summary>
/// Every member except the flag is nullable, so readers must null-check each result before use.
/// Nothing here ties the flag to which results are actually set.
/// </summary>
public class ValidationResults {
    public bool AreMotionProfileAndMechanicsSpecified { get; init; }
    public MechanicalModelData? MechanicalModelData { get; init; }
    public MechanicalSystemValidationResult? MechanicalSystemValidationResult { get; init; }
    public MotionProfileValidationResult? MotionProfileValidationResult { get; init; }
    public DiscretizedLoadValidationResult? DiscretizedLoadValidationResult { get; init; }
    public LoadCycle4DimensioningValidationResult? LoadCycle4DimensioningValidationResult { get; init; }
    public ElectricalBrakingRampValidationResult? ElectricalBrakingRampValidationResult { get; init; }
    public double? RadialForce { get; init; }
    public double? SumOfLoadInertia4SpindleMechanics { get; init; }
}

/// <summary>
/// Primary-constructor arguments go into get-only properties, so the pairing cannot be reassigned
/// after construction.
/// </summary>
public class LoadCycle4DimensioningValidationResult(LoadCycle4Dimensioning loadCycle4Dimensioning, ValidationResult validationResult) {
    public LoadCycle4Dimensioning LoadCycle4Dimensioning { get; } = loadCycle4Dimensioning;
    public ValidationResult ValidationResult { get; } = validationResult;
}

/// <summary>
/// Validity arrives as a caller-supplied flag; it is not computed from the load points.
/// </summary>
public class DiscretizedLoadValidationResult(DiscretizedLoad discretizedLoad, CalculatedLoadPoints calculatedLoadPoints, bool isValid) {
    public DiscretizedLoad DiscretizedLoad { get; } = discretizedLoad;
    public CalculatedLoadPoints CalculatedLoadPoints { get; } = calculatedLoadPoints;
    public bool IsValid { get; } = isValid;
}
