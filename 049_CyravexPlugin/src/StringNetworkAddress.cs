/*
 * A network address held as a plain string, stored without parsing or validation.
 */
namespace Cyravex.Plugin
{
    [PublicAPI]
    public class StringNetworkAddress : NetworkAddress
    {
        public StringNetworkAddress(string address)
        {
            Address = address;
        }

        public string Address { get; }
    }
}
