/*
 * Wraps one load cycle, its transmission, mechanical system definition, parameter values and load
 * distribution so they can be turned into a discretized load on demand. Both calculations pass
 * these stored inputs to the static DiscretizedLoadCalculator. Calculate works at the load side
 * and returns a validation result. CalculateOnMotorShaft also takes a motor transmission chain for
 * each call. Clone and the equality members treat the five inputs as the discretizer's whole
 * identity.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.DomainServices.MotionProfile;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainServices.Interfaces.Transmission;

namespace Shared.Load.DomainServices.LoadCycle;

public sealed class LoadCycleDiscretizer(Transmission transmission, LoadCycleData loadCycle, MechanicalSystemDefinition mechanicalSystemDefinition, IList<ParameterValue> parameterValues, LoadDistribution loadDistribution)
    : EqualityComparerBase<LoadCycleDiscretizer>, ILoadDiscretizer
{
    private readonly Transmission _transmission = transmission;
    private readonly LoadCycleData _loadCycle = loadCycle;
    private readonly MechanicalSystemDefinition _mechanicalSystemDefinition = mechanicalSystemDefinition;
    private readonly IList<ParameterValue> _parameterValues = parameterValues;
    private readonly LoadDistribution _loadDistribution = loadDistribution;

    /// <summary>
    /// With no progress sink, no progress is reported.
    /// </summary>
    public DiscretizedLoadValidationResult Calculate()
    {
        return Calculate(null);
    }

    public DiscretizedLoadValidationResult Calculate(IProgress<int> progress)
    {
        // Without a definition or parameters there is nothing to calculate, so the result has a
        // null load, null points and IsValid false, and no progress is reported. The other three
        // inputs are not checked here.
        if (_mechanicalSystemDefinition == null || _parameterValues == null)
        {
            return new DiscretizedLoadValidationResult(null!, null!, false);
        }

        // Bracketing the call with 0 and 100 gives a full range even if the calculator, which also
        // gets the sink, reports nothing. A null sink skips every report.
        progress?.Report(0);
        var calRes = DiscretizedLoadCalculator.CalculateDiscretizedLoad(
            _loadCycle,
            _transmission,
            _mechanicalSystemDefinition,
            _parameterValues,
            _loadDistribution,
            progress
        );
        progress?.Report(100);

        // Copies the calculator's load, load points and validity flag into the returned result
        // type.
        return new DiscretizedLoadValidationResult(calRes.DiscretizedLoad, calRes.CalculatedLoadPoints, calRes.IsValid);
    }

    /// <summary>
    /// The motor transmission is passed in and not stored, so it plays no part in Clone or
    /// equality. This path reports no progress.
    /// </summary>
    public DiscretizedLoad CalculateOnMotorShaft(ITransmissionChain motorTransmission)
    {
        return DiscretizedLoadCalculator.CalculateDiscretizedLoadAtMotorShaft(
            _loadCycle,
            _transmission,
            motorTransmission,
            _mechanicalSystemDefinition,
            _parameterValues,
            _loadDistribution
        );
    }

    /// <summary>
    /// Builds a new discretizer from the CloneSafe result of each object field and a CloneList of
    /// the parameter list.
    /// </summary>
    public ILoadDiscretizer Clone()
    {
        return new LoadCycleDiscretizer(
            _transmission.CloneSafe(),
            _loadCycle.CloneSafe(),
            _mechanicalSystemDefinition.CloneSafe(),
            _parameterValues.CloneList(),
            _loadDistribution.CloneSafe());
    }

    public override bool Equals(object? obj) => Equals(obj as LoadCycleDiscretizer);

    public bool Equals(LoadCycleDiscretizer? other)
    {
        // Static object.Equals accepts null fields on either side. The parameter lists are
        // compared element by element in order, not by reference.
        return other is not null &&
               Equals(_transmission, other._transmission) &&
               Equals(_loadCycle, other._loadCycle) &&
               Equals(_mechanicalSystemDefinition, other._mechanicalSystemDefinition) &&
               _parameterValues.SequenceEqualSafe(other._parameterValues!) &&
               Equals(_loadDistribution, other._loadDistribution);
    }

    /// <summary>
    /// Hashes the parameter list by its contents so it matches the sequence comparison in Equals.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(
        _transmission,
        _loadCycle,
        _mechanicalSystemDefinition,
        _parameterValues.GetEnumerableHashCode(),
        _loadDistribution);
}
