/*
 * Pairs a network name with a network object as a value object compared by value. Two instances
 * are equal when both the name and the network compare equal. The hash code combines the same two
 * fields, so it stays consistent with that equality. Both fields are set once in the constructor
 * and have private setters.
 */
using System.Diagnostics;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.ComponentModel;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Core
{
    #region USING

    #endregion

    [DebuggerDisplay("NetworkName={NetworkName}, Network={Network}")]
    public class NetworkValueObject : NotificationObject
    {
        #region CTOR

        public NetworkValueObject(string networkName, Business.SelectionTool.Model.Network.Network network)
        {
            this.NetworkName = networkName;
            this.Network = network;
        }

        #endregion

        #region PROPERTIES

        public Business.SelectionTool.Model.Network.Network Network
        {
            get;
            private set;
        }

        public string NetworkName
        {
            get;
            private set;
        }

        #endregion

        public override bool Equals(object obj)
        {
            if (null == obj) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type check, so a subclass instance never equals a base instance and Equals
            // stays symmetric.
            if (obj.GetType() != typeof(NetworkValueObject)) return false;

            return Equals((NetworkValueObject)obj);
        }

        public bool Equals(NetworkValueObject other)
        {
            if (null == other) return false;
            if (ReferenceEquals(this, other)) return true;

            // Static object.Equals handles nulls, so two null names or two null networks count as
            // equal.
            return Equals(other.NetworkName, NetworkName) && Equals(other.Network, this.Network);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Unchecked lets the multiplication by 397 wrap instead of throwing in a checked
                // build. A null part contributes 0, so with both fields null the hash is 0.
                return ((NetworkName != null ? NetworkName.GetHashCode() : 0) * 397) ^ (null != Network ? Network.GetHashCode() : 0);
            }
        }
    }
}
