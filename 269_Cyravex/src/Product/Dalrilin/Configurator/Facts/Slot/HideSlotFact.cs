namespace Cyravex.Product.Dalrilin.Configurator.Facts.Slot;

/// <summary>
/// Fantail Slot (inference output)
/// </summary>
internal class HideSlotFact : SlotFact
{
}
