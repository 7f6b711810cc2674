namespace Shared.Load.DomainServices.MechanicalSystems.PageCalculators;

using System.Collections.Generic;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

/// <summary>
///     Calculator of mechanical systems without calculated parameters.
/// </summary>
public sealed class EmptyPageCalculator : IMechanicalPageCalculator
{
    /// <summary>
    ///     Empty list because any default parameters.
    /// </summary>
    /// <returns></returns>
    public IList<ParameterValue> CalculateParameters()
    {
        // A new list is returned on every call, so callers may add to it without affecting later
        // results.
        return new List<ParameterValue>();
    }
}
