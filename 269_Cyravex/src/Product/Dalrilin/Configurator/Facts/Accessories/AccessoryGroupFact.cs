using Cyravex.Business.InferenceEngine;
using System;

namespace Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;

/// <summary>
/// Base class for accessory group facts
/// </summary>
internal abstract class AccessoryGroupFact : Fact
{
    /// <summary>
    /// Also the fact id, so one fact type holds at most one fact per group.
    /// </summary>
    public string GroupId { get; set; }
    /// <summary>
    /// Not part of the id; two facts with the same GroupId but a different Sorting share an id.
    /// </summary>
    public int Sorting { get; set; }

    protected override IComparable GetId()
    {
        return GroupId;
    }
}
