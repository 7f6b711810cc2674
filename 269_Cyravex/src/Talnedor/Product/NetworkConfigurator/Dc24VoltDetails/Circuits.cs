/*
 * Four circuit kinds; CircuitOwn, declared first, is the default.
 */
namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails
{
    internal enum Circuits
    {
        CircuitOwn,
        CircuitLoad,
        CircuitEt200Al,
        CircuitEt200EcoPn,
    }
}
