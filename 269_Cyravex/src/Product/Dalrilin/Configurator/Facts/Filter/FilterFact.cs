using Cyravex.Business.InferenceEngine;
using System;

namespace Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

/// <summary>
/// Base Fact for Filters(Inference Input and Output)
/// </summary>
internal abstract class FilterFact : Fact
{
    /// <summary>
    /// Also the fact id, so one fact type holds at most one fact per filter id.
    /// </summary>
    public string FilterId { get; set; }

    protected override IComparable GetId()
    {
        return FilterId;
    }
}
