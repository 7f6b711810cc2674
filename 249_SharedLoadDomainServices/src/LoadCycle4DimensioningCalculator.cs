/*
 * Turns a discretized load plus mechanical model data into a load cycle for dimensioning, wrapped
 * in a validation result of Ok or Error. The parameterless Calculate fetches both inputs from its
 * own discretizer and data provider, then hands them to the internal static overload.
 * LoadValidator calls that overload directly with inputs it has already computed. The cycle itself
 * is built by the identically named class in
 * Shared.Common.DomainServices.Commons.LoadCalculations.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainServices.Commons.LoadCalculations;
using Shared.Load.DomainModel;
using Shared.Load.DomainServices.Interfaces;
using System;
using System.Collections.Generic;

namespace Shared.Load.DomainServices;

/// <inheritdoc />
public sealed class LoadCycle4DimensioningCalculator : EqualityComparerBase<LoadCycle4DimensioningCalculator>, ILoadCycle4DimensioningCalculator, ICloneable<ILoadCycle4DimensioningCalculator>, IEquatable<LoadCycle4DimensioningCalculator>
{
    private readonly ILoadDiscretizer _loadDiscretizer;
    private readonly IMechanicalSystemDataProvider _mechanicalSystemDataProvider;

    public LoadCycle4DimensioningCalculator(ILoadDiscretizer loadDiscretizer, IMechanicalSystemDataProvider mechanicalSystemDataProvider)
    {
        _loadDiscretizer = loadDiscretizer;
        _mechanicalSystemDataProvider = mechanicalSystemDataProvider;
    }

    public LoadCycle4DimensioningValidationResult Calculate()
    {
        // A missing collaborator produces an Error result with a null cycle instead of an
        // exception.
        if (_loadDiscretizer == null || _mechanicalSystemDataProvider == null)
        {
            return new LoadCycle4DimensioningValidationResult(null, ValidationResult.Error);
        }

        var discretizationResult = _loadDiscretizer.Calculate();
        var mechanicalSystemData = _mechanicalSystemDataProvider.GetMechanicalSystemData().GetMechanicalModelData();

        return Calculate(discretizationResult, mechanicalSystemData);
    }

    /// <summary>
    /// Needs a discretized load, its calculated load points and model data. If any one of them is
    /// null, the result is Error with a null cycle. For example, a present load with null load
    /// points still gives Error.
    /// </summary>
    internal static LoadCycle4DimensioningValidationResult Calculate(DiscretizedLoadValidationResult discretizedLoadValidationResult, MechanicalModelData mechanicalModelData)
    {
        if (discretizedLoadValidationResult?.DiscretizedLoad == null || discretizedLoadValidationResult.CalculatedLoadPoints == null || mechanicalModelData == null)
        {
            return new LoadCycle4DimensioningValidationResult(null, ValidationResult.Error);
        }

        // Fully qualified because this class has the same simple name as the common calculator it
        // delegates to.
        var loadCycle4Dimensioning = Shared.Common.DomainServices.Commons.LoadCalculations.LoadCycle4DimensioningCalculator.CreateFromDiscretizedLoad(
            discretizedLoadValidationResult.DiscretizedLoad,
            discretizedLoadValidationResult.CalculatedLoadPoints,
            mechanicalModelData);

        // Ok here only means all inputs were present. The common builder's output is passed
        // through unchecked.
        return new LoadCycle4DimensioningValidationResult(loadCycle4Dimensioning, ValidationResult.Ok);
    }

    public ILoadCycle4DimensioningCalculator Clone()
    {
        // Collaborators are copied with CloneSafe, so the clone works on its own discretizer and
        // provider.
        return new LoadCycle4DimensioningCalculator(_loadDiscretizer.CloneSafe(), _mechanicalSystemDataProvider.CloneSafe());
    }

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        return Equals(obj as LoadCycle4DimensioningCalculator);
    }

    /// <inheritdoc />
    public bool Equals(LoadCycle4DimensioningCalculator other)
    {
        // Both collaborators are compared with null-tolerant comparisons, so two instances built
        // with null collaborators compare equal.
        return other != null
               && EqualityComparer<ILoadDiscretizer>.Default.Equals(_loadDiscretizer, other._loadDiscretizer)
               && Equals(_mechanicalSystemDataProvider, other._mechanicalSystemDataProvider);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Hashes the same two fields that Equals compares.
        return HashCode.Combine(_loadDiscretizer, _mechanicalSystemDataProvider);
    }
}
