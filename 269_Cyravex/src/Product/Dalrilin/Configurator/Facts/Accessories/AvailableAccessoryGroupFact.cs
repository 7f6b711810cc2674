using System.Diagnostics;

namespace Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;

/// <summary>
/// Fantail accessory group (inference output)
/// </summary>
[DebuggerDisplay("Available: {GroupId}")]
internal class AvailableAccessoryGroupFact : AccessoryGroupFact
{
}
