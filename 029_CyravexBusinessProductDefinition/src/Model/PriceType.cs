/*
 * Lists four price kinds: three short codes plus an Other catch-all member.
 */
namespace Cyravex.Business.ProductDefinition.Model;

public enum PriceType
{
    LN,
    L,
    E,
    Other
}
