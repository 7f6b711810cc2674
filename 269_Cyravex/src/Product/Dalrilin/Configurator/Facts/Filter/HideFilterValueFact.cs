using Cyravex.Business.InferenceEngine;
using System;

namespace Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

/// <summary>
/// Fantail outputfact that can be used to hide a specific filter value. The filter visibility is unchanged.
/// </summary>
internal class HideFilterValueFact : FilterValueFact
{
    /// <summary>
    /// Filter id plus value id, so several values of one filter can be hidden at the same time,
    /// e.g. "X" and "1" give "X1".
    /// </summary>
    protected override IComparable GetId()
    {
        return (base.GetId() as string) + Value.Id;
    }
}
