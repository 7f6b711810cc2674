namespace Shared.Load.DomainServices.MechanicalSystems.PageCalculators;

using System.Collections.Generic;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

/// <summary>
///     Calculator of all mechanical systems that have a default behaviour.
/// </summary>
public sealed class DefaultPageCalculator : IMechanicalPageCalculator
{
    /// <summary>
    ///     Empty list because any default behaviour.
    /// </summary>
    /// <returns></returns>
    public IList<ParameterValue> CalculateParameters()
    {
        // A new list is returned on every call, so callers may add to it.
        return new List<ParameterValue>();
    }
}
