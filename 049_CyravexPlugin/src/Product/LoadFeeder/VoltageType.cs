/*
 * Dc is 0, so an unset VoltageType equals Dc.
 */
namespace Cyravex.Plugin.Product.LoadFeeder;

[PublicAPI]
public enum VoltageType
{
    Dc,
    Ac
}
