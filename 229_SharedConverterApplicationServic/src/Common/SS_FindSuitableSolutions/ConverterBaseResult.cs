/*
 * Extends the base result with two flags, one for a servo solution and one for selection during
 * portfolio selection. Both flags take part in equality and hashing on top of the base solution
 * collection.
 */
using System;
using System.Collections.Generic;
using Shared.Converter.DomainModel.Common;

namespace Shared.Converter.ApplicationServices.Common.SS_FindSuitableSolutions;

public abstract class ConverterBaseResult : BaseResult
{
    protected ConverterBaseResult(IReadOnlyList<BaseBaseTypeData> baseTypeSolutions, bool isServoSolution, bool wasSelectedOnPortfolioSelection)
        : base(baseTypeSolutions)
    {
        WasSelectedOnPortfolioSelection = wasSelectedOnPortfolioSelection;
        IsServoSolution = isServoSolution;
    }

    /// <summary>
    /// Both setters are private, and only the constructor assigns them.
    /// </summary>
    public bool WasSelectedOnPortfolioSelection { get; private set; }

    public bool IsServoSolution { get; private set; }

    /// <inheritdoc/>                           
    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // base.Equals runs the BaseResult check, so the solution collections must match as well as
        // both flags.
        return obj is ConverterBaseResult result &&
               base.Equals(obj) && IsServoSolution == result.IsServoSolution && WasSelectedOnPortfolioSelection == result.WasSelectedOnPortfolioSelection;
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        // Combines the base hash with both flags, matching what Equals compares.
        return HashCode.Combine(base.GetHashCode(), WasSelectedOnPortfolioSelection, IsServoSolution);
    }
}
