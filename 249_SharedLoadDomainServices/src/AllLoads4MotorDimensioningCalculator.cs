/*
 * Gathers every load input that motor dimensioning needs into one AllLoads4MotorDimensioning
 * object. Calculate runs the load validator once and takes most constructor arguments from its
 * results. The load characteristic comes from the separate characteristic calculator. The
 * assembled object is kept in a field and handed back on later calls without validating again.
 * CalculateDiscretizedLoadOnMotorShaft skips that cache and goes straight to the validator.
 * Cloning, equality and hashing look only at the two collaborators, never at the cache.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.Interfaces.Transmission;
using System;

namespace Shared.Load.DomainServices;

public sealed class AllLoads4MotorDimensioningCalculator : IAllLoads4MotorDimensioningCalculator, ICloneable<IAllLoads4MotorDimensioningCalculator>, IEquatable<AllLoads4MotorDimensioningCalculator>
{
    private readonly ILoadCharacteristicCalculator _loadCharacteristicCalculator;
    private readonly ILoadValidator _loadValidator;

    /// <summary>
    /// Null until the first Calculate call. Nothing in this class ever resets it, so later changes
    /// to the collaborators' inputs are not picked up by this instance.
    /// </summary>
    private AllLoads4MotorDimensioning _cachedAllLoads4MotorDimensioning;

    public AllLoads4MotorDimensioningCalculator(
        ILoadCharacteristicCalculator loadCharacteristicCalculator,
        ILoadValidator loadValidator)
    {
        _loadCharacteristicCalculator = loadCharacteristicCalculator;
        _loadValidator = loadValidator;
    }

    public AllLoads4MotorDimensioning Calculate()
    {
        // A cached object short-circuits all validation, so repeated calls return the same
        // instance.
        if (_cachedAllLoads4MotorDimensioning != null)
        {
            return _cachedAllLoads4MotorDimensioning;
        }

        // A single validation pass feeds the load cycle, discretized load, load points, braking
        // ramp, radial force and spindle inertia below, so they all describe the same state.
        var validationResults = _loadValidator.Validate();

        // Arguments are positional and must match the constructor order. When there are no
        // validation results, the motion-profile-and-mechanics flag falls back to false.
        _cachedAllLoads4MotorDimensioning = new AllLoads4MotorDimensioning(
            GetLoadCycleForDimensioning(validationResults),
            GetLoadCharacteristicData(),
            validationResults?.DiscretizedLoadValidationResult?.DiscretizedLoad,
            validationResults?.DiscretizedLoadValidationResult?.CalculatedLoadPoints,
            GetElectricalBrakingRamp(validationResults?.ElectricalBrakingRampValidationResult),
            validationResults?.AreMotionProfileAndMechanicsSpecified ?? false,
            validationResults?.RadialForce,
            validationResults?.SumOfLoadInertia4SpindleMechanics);

        return _cachedAllLoads4MotorDimensioning;
    }

    /// <summary>
    /// Not cached: every call asks the validator again for the given transmission chain.
    /// </summary>
    public IDiscretizedLoad CalculateDiscretizedLoadOnMotorShaft(ITransmissionChain motorTransmissionChain)
    {
        return _loadValidator.ValidateDiscretizedLoadOnMotorShaft(motorTransmissionChain);
    }

    /// <inheritdoc />
    public IAllLoads4MotorDimensioningCalculator Clone()
    {
        // The copy gets cloned collaborators and an empty cache, so its first Calculate recomputes
        // instead of sharing this instance's result.
        return new AllLoads4MotorDimensioningCalculator(
            _loadCharacteristicCalculator.CloneSafe(),
            _loadValidator.CloneSafe());
    }

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        return Equals(obj as AllLoads4MotorDimensioningCalculator);
    }

    /// <inheritdoc />
    public bool Equals(AllLoads4MotorDimensioningCalculator other)
    {
        if (other == null)
        {
            return false;
        }

        // Both collaborators must compare equal through ObjectsEqual. The cached result plays no
        // part.
        if (!_loadCharacteristicCalculator.ObjectsEqual(other._loadCharacteristicCalculator))
        {
            return false;
        }

        if (!_loadValidator.ObjectsEqual(other._loadValidator))
        {
            return false;
        }

        return true;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return HashCode.Combine(
            _loadCharacteristicCalculator,
            _loadValidator);
    }

    /// <summary>
    /// Yields the dimensioning load cycle unless the motion profile reports that its first and last
    /// speeds differ. The check is `!= false`, so a missing motion profile result or a missing flag
    /// still passes the cycle through. Only an explicit false gives null.
    /// </summary>
    private static Shared.Common.DomainModel.Commons.Load.LoadCycle4Dimensioning GetLoadCycleForDimensioning(Shared.Load.DomainModel.ValidationResults validationResults)
    {
        var loadCycle4DimensioningValidationResult = validationResults.LoadCycle4DimensioningValidationResult;

        // if different there is no possibility to dimension
        return validationResults.MotionProfileValidationResult?.AreTheFirstAndLastPointsSpeedIdentical != false ? loadCycle4DimensioningValidationResult?.LoadCycle4Dimensioning : null;
    }

    private Shared.Load.DomainModel.LoadCharacteristic.DomainObjects.LoadCharacteristicData GetLoadCharacteristicData()
    {
        var characteristic = _loadCharacteristicCalculator?.Calculate();

        // The characteristic is used only when IsValid is true and it is not empty. A null
        // calculator, a null result, an invalid result or an empty result all give null.
        return characteristic?.IsValid != true || characteristic.IsEmpty ? null : characteristic;
    }

    private static ElectricalBrakingRamp GetElectricalBrakingRamp(Shared.Load.DomainModel.MotionProfile.ElectricalBrake.ElectricalBrakingRampValidationResult electricalBrakeResult)
    {
        // A missing or invalid brake result means no ramp. Otherwise its effect, maximum rpm and
        // maximum deceleration rpm are copied in that order.
        if (electricalBrakeResult?.IsValid != true)
        {
            return null;
        }

        return new ElectricalBrakingRamp(
            electricalBrakeResult.BrakingEffect,
            electricalBrakeResult.MaximumRpm,
            electricalBrakeResult.MaximumDecelerationRpm);
    }
}
