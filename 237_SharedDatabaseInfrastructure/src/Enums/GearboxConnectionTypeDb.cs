/*
 * Four connection kinds 0 to 3, pairing Direct or Adapter with one or two products; texts equal
 * the names.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum GearboxConnectionTypeDb
{
    [DbString("DirectOneProduct")] DirectOneProduct = 0,
    [DbString("AdapterOneProduct")] AdapterOneProduct = 1,
    [DbString("DirectTwoProducts")] DirectTwoProducts = 2,
    [DbString("AdapterTwoProducts")] AdapterTwoProducts = 3
}
