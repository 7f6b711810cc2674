using Cyravex.Business.InferenceEngine;

namespace Cyravex.Product.Dalrilin.Configurator.Facts.Slot;

/// <summary>
/// Faktum für einen ausgewählten Steckplatz
/// </summary>
internal class SelectedSlotFact : SlotFact
{
}
