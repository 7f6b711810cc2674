/*
 * Base slot fact, whose identity in the inference engine is just its Name, as returned by GetId.
 */
using Cyravex.Business.InferenceEngine;
using System;

namespace Cyravex.Product.Dalrilin.Configurator.Facts.Slot;

internal class SlotFact : Fact
{
    /// <summary>
    /// Slot name
    /// </summary>
    public string Name { get; set; }

    protected override IComparable GetId()
    {
        return Name;
    }
}
