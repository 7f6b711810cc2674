/*
 * Tells a new connection apart from an edited one; NewConnection is the default.
 */
namespace Cyravex.Talnedor.Product.NetworkConfigurator.Core
{
    public enum ConnectionConfigTypes
    {
        NewConnection,
        EditConnection,
    }
}
