/*
 * Price group subtype with no members of its own; the factory creates it by its exact type.
 */
using System.Diagnostics;
using Cyravex.Business.ProductDefinition.Model.Prices;

namespace Cyravex.Talnedor.Product.IpcConfigurator.Services.ChangeSetStructure.Structure;

[DebuggerDisplay("Type={Type}, Name={Name}, Factor={Factor}, Id={Id}")]

internal class RegionalPriceGroup : PriceGroup
{
    public RegionalPriceGroup()
    {
    }
}
