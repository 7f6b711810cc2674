using System;
using System.Diagnostics;
using Cyravex.Business.InferenceEngine;

namespace Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;

/// <summary>
/// Faktum für ein ausgewähltes Zubehör
/// </summary>
[DebuggerDisplay("Selected: {Mlfb} in {Slot}")]
internal class SelectedAccessoryFact : ArticleFact
{
    /// <summary>
    /// Anzahl
    /// </summary>
    public int Count { get; set; }

    /// <summary>
    /// Slot, in dem das Zubehör ausgewählt ist, bzw. ausgewählt sein soll
    /// </summary>
    public string Slot { get; set; }

    /// <summary>
    /// Global article group
    /// </summary>
    public string AccessoryGroup { get; set; }

    /// <summary>
    /// Indicates if current accessory fact is an external accessory
    /// </summary>
    public bool IsExternalAccessory { get; set; }

    /// <summary>
    /// The id combines Mlfb and slot, e.g. "A#S1", so one article can be selected in several slots;
    /// a null slot leaves just "A#".
    /// </summary>
    protected override IComparable GetId()
    {
        return base.GetId()?.ToString() + "#" + Slot;
    }
}
