/*
 * Common base for network addresses; only subclasses can construct it.
 */
namespace Cyravex.Plugin
{
    [PublicAPI]
    public abstract class NetworkAddress
    {
        protected NetworkAddress()
        {
        }
    }
}
