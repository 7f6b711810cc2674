/*
 * Each of the three fuse values is nullable, and any of them can be absent on its own.
 */
namespace Cyravex.Plugin.Product.LoadFeeder;

[PublicAPI]
public interface IFeederProtectionFuses
{
    double? Am { get; }
    double? Bs88 { get; }
    double? Gg { get; }
}
