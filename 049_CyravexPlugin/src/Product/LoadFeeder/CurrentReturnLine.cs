/*
 * None is 0, so an unset value is None rather than N, PE or PEN.
 */
namespace Cyravex.Plugin.Product.LoadFeeder;

public enum CurrentReturnLine
{
    None,
    N,
    PE,
    PEN
}
