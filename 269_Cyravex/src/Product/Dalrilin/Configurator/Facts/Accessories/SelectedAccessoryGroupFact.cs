/*
 * Selected accessory group fact, identified by the GroupId from its base.
 */
using System.Diagnostics;

namespace Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;

[DebuggerDisplay("Selected: {GroupId}")]
internal class SelectedAccessoryGroupFact : AccessoryGroupFact
{
}
