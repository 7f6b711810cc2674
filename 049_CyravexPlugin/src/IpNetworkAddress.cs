/*
 * An IP address paired with a subnet mask, built either from strings or from IPAddress values. It
 * compares by value over both parts, so two instances that describe the same address and mask are
 * equal and give the same hash.
 */
using System.Net;

namespace Cyravex.Plugin
{
    [PublicAPI]
    public class IpNetworkAddress : NetworkAddress
    {
        /// <summary>
        /// Each string goes through IPAddress.TryParse and its result is ignored, so text that does
        /// not parse, or null, leaves the matching property null rather than throwing.
        /// </summary>
        public IpNetworkAddress(string address, string subnetMask)
        {
            IPAddress.TryParse(address, out var parsedAddress);
            Address = parsedAddress;
            IPAddress.TryParse(subnetMask, out var parsedSubnetMask);
            SubnetMask = parsedSubnetMask;
        }

        public IpNetworkAddress(IPAddress address, IPAddress subnetMask)
        {
            Address = address;
            SubnetMask = subnetMask;
        }

        public IPAddress Address { get; }

        public IPAddress SubnetMask { get; }

        private bool Equals(IpNetworkAddress other)
        {
            if (Address == null && other.Address == null && SubnetMask == null && other.SubnetMask == null)
            {
                return true;
            }

            return SubnetMask != null
                   && Address != null
                   && Address.Equals(other.Address)
                   && SubnetMask.Equals(other.SubnetMask);
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is IpNetworkAddress address && Equals(address);
        }

        public override int GetHashCode()
        {
            // Both parts are combined using the multiplier 397, and a null part counts as 0, so
            // the all-null case that Equals accepts hashes to 0.
            return ((Address?.GetHashCode() ?? 0) * 397) ^ (SubnetMask?.GetHashCode() ?? 0);
        }
    }
}
