namespace Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;

/// <summary>
/// For an accessory article fact, the slot is present. This article has been filtered out for
/// the given slot but may be available for the other slot.
/// </summary>
internal class AccessoryFilteredBySlotFact : ArticleFact
{
}
