/*
 * Runs all load-side checks in one pass and bundles their outcomes into a ValidationResults
 * object. Validate first reads the mechanical model data and spindle inertia sum from the data
 * provider. It then runs the mechanical system calculator and feeds that result into the motion
 * profile calculator. Next it discretizes the load and builds the dimensioning load cycle from the
 * discretization and model data. The braking ramp comes from the mechanical and motion results,
 * and the radial force from the discretized maximum work load. Cloning, equality and hashing cover
 * all six collaborators.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.DomainServices.MechanicalSystems.ExtendedChecks;
using Shared.Load.DomainServices.MotionProfile;
using Shared.Motor.DomainServices.Interfaces.Transmission;
using System;
using System.Collections.Generic;

namespace Shared.Load.DomainServices;

public sealed class LoadValidator : ILoadValidator, ICloneable<ILoadValidator>, IEquatable<LoadValidator>
{
    private readonly IMechanicalSystemCalculator _mechanicalSystemCalculator;
    private readonly InternalMotionProfileCalculator _motionProfileCalculator;
    private readonly ILoadDiscretizer _loadDiscretizer;
    private readonly InternalElectricalBrakingRampCalculator _electricalBrakingRampCalculator;
    private readonly IMechanicalSystemDataProvider _mechanicalSystemDataProvider;
    /// <summary>
    /// Inputs for the radial force. They are used only after RadialForceValidator accepts them.
    /// </summary>
    private readonly ExternalRadialForceData _radialForceData;

    public LoadValidator(
        IMechanicalSystemCalculator mechanicalSystemCalculator,
        InternalMotionProfileCalculator motionProfileCalculator,
        ILoadDiscretizer loadDiscretizer,
        InternalElectricalBrakingRampCalculator electricalBrakingRampCalculator,
        IMechanicalSystemDataProvider mechanicalSystemDataProvider,
        ExternalRadialForceData radialForceData)
    {
        _mechanicalSystemCalculator = mechanicalSystemCalculator;
        _motionProfileCalculator = motionProfileCalculator;
        _loadDiscretizer = loadDiscretizer;
        _electricalBrakingRampCalculator = electricalBrakingRampCalculator;
        _mechanicalSystemDataProvider = mechanicalSystemDataProvider;
        _radialForceData = radialForceData;
    }

    public ValidationResults Validate()
    {
        // The provider and its data are reached null-tolerantly here. Missing data gives null
        // model data, which later turns the load cycle result into Error.
        var mechanicalModelData = _mechanicalSystemDataProvider?.GetMechanicalSystemData()?.GetMechanicalModelData();
        var sumOfLoadInertia4SpindleMechanics = _mechanicalSystemDataProvider?.GetMechanicalSystemData()?.GetSumOfLoadInertia4SpindleMechanics();
        // Computed first because both the motion profile and the braking ramp take this result as
        // input.
        var mechanicalSystemValidationResult = _mechanicalSystemCalculator.Calculate();
        var motionProfileValidationResult = _motionProfileCalculator.Calculate(mechanicalSystemValidationResult);
        // One discretization is shared by the load cycle and the radial force, so both use the
        // same maximum work load.
        var discretizationResult = _loadDiscretizer.Calculate();
        // Calls the static overload with the data already at hand, instead of letting the load
        // cycle calculator fetch it again.
        var loadCycle4DimensioningValidationResult = LoadCycle4DimensioningCalculator.Calculate(discretizationResult, mechanicalModelData);
        var electricalBrakeResult = _electricalBrakingRampCalculator.Calculate(mechanicalSystemValidationResult, motionProfileValidationResult);
        // The flag is derived from the same two results that fed the braking ramp.
        var areMotionProfileAndMechanicsSpecified = AreMotionProfileAndMechanicsSpecified(mechanicalSystemValidationResult, motionProfileValidationResult);
        var radialForce = CalculateRadialForce(discretizationResult);

        return new ValidationResults
        {
            AreMotionProfileAndMechanicsSpecified = areMotionProfileAndMechanicsSpecified,
            MechanicalSystemValidationResult = mechanicalSystemValidationResult,
            MotionProfileValidationResult = motionProfileValidationResult,
            DiscretizedLoadValidationResult = discretizationResult,
            LoadCycle4DimensioningValidationResult = loadCycle4DimensioningValidationResult,
            ElectricalBrakingRampValidationResult = electricalBrakeResult,
            RadialForce = radialForce,
            SumOfLoadInertia4SpindleMechanics = sumOfLoadInertia4SpindleMechanics
        };
    }

    /// <summary>
    /// A thin pass-through. The load is discretized on the motor shaft for the given transmission
    /// chain, with no further checks.
    /// </summary>
    public IDiscretizedLoad ValidateDiscretizedLoadOnMotorShaft(ITransmissionChain motorTransmissionChain)
    {
        return _loadDiscretizer.CalculateOnMotorShaft(motorTransmissionChain);
    }

    /// <inheritdoc />
    public ILoadValidator Clone()
    {
        // Each collaborator is copied with CloneSafe, so the clone shares no calculator or data
        // instance with this one.
        return new LoadValidator(
            _mechanicalSystemCalculator.CloneSafe(),
            _motionProfileCalculator.CloneSafe(),
            _loadDiscretizer.CloneSafe(),
            _electricalBrakingRampCalculator.CloneSafe(),
            _mechanicalSystemDataProvider.CloneSafe(),
            _radialForceData.CloneSafe());
    }

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        return Equals(obj as LoadValidator);
    }

    /// <inheritdoc />
    public bool Equals(LoadValidator other)
    {
        if (other == null)
        {
            return false;
        }

        // The first four collaborators are compared with the default comparer. The data provider
        // and radial force data use ObjectsEqual.
        if (!EqualityComparer<IMechanicalSystemCalculator>.Default.Equals(_mechanicalSystemCalculator, other._mechanicalSystemCalculator))
        {
            return false;
        }

        if (!EqualityComparer<InternalMotionProfileCalculator>.Default.Equals(_motionProfileCalculator, other._motionProfileCalculator))
        {
            return false;
        }

        if (!EqualityComparer<ILoadDiscretizer>.Default.Equals(_loadDiscretizer, other._loadDiscretizer))
        {
            return false;
        }

        if (!EqualityComparer<InternalElectricalBrakingRampCalculator>.Default.Equals(_electricalBrakingRampCalculator, other._electricalBrakingRampCalculator))
        {
            return false;
        }

        if (!_mechanicalSystemDataProvider.ObjectsEqual(other._mechanicalSystemDataProvider))
        {
            return false;
        }

        if (!_radialForceData.ObjectsEqual(other._radialForceData))
        {
            return false;
        }

        return true;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return HashCode.Combine(
            _mechanicalSystemCalculator,
            _motionProfileCalculator,
            _loadDiscretizer,
            _electricalBrakingRampCalculator,
            _mechanicalSystemDataProvider,
            _radialForceData);
    }

    /// <summary>
    /// True only when parameter and transmission consistency are both Ok, the motion profile is
    /// valid, and it has more than one movement. A null mechanical result makes the first
    /// comparison unequal to Ok and returns false. A valid profile with exactly one movement also
    /// gives false.
    /// </summary>
    private static bool AreMotionProfileAndMechanicsSpecified(MechanicalSystemValidationResult mechanicalSystemValidationResult, MotionProfileValidationResult motionProfileValidationResult)
    {
        if (mechanicalSystemValidationResult?.ParameterConsistencyResult != Shared.Common.DomainModel.Commons.Enums.ValidationResult.Ok)
        {
            return false;
        }

        if (mechanicalSystemValidationResult.TransmissionConsistencyResult != Shared.Common.DomainModel.Commons.Enums.ValidationResult.Ok)
        {
            return false;
        }

        if (motionProfileValidationResult == null)
        {
            return false;
        }

        return motionProfileValidationResult.ProfileIsValid && motionProfileValidationResult.Profile.Movements.Count > 1;
    }

    private double? CalculateRadialForce(DiscretizedLoadValidationResult discretizationResult)
    {
        // Radial force is computed only when the validator returns true; false or null yields
        // null. The pitch diameter and additional factor are unwrapped twice. The maximum work
        // load is null whenever there is no discretized load or no maximum values.
        var isValid = RadialForceValidator.ValidateRadialForce(_radialForceData);
        return isValid != true ? null : RadialForceCalculator.CalculateRadialFrorce(_radialForceData.PitchDiameter.Value.Value, discretizationResult?.DiscretizedLoad?.MaxValues?.MaximumWorkLoad, _radialForceData.AdditionalFactor.Value.Value);
    }
}
