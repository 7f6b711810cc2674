/*
 * Holds the data for one signal connection as an immutable value: tail and maximum lengths,
 * connection type, display and handling flags, and the basic, extension and adapter cables with
 * their additional article sets. The constructor only assigns arguments. Equals(object) screens
 * out null, the same reference and a different runtime type, and then the typed Equals compares
 * every field. GetHashCode covers the same thirteen fields, so instances that are equal under
 * Equals land in matching hash buckets.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using static Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Cable.DomainModel.Connections
{
    public class SignalConnection : EqualityComparerBase<SignalConnection>
    {
        public SZDouble? CableTailLength { get; }
        public SignalConnectionType ConnectionType { get; }
        public Boolean ShowCustomDisclaimer { get; }
        public Boolean HandleAs2Encoders { get; }
        public SZDouble? SignalMaxLength { get; }
        public String BasicCable { get; }
        /// <summary>
        /// The set passed to the constructor is stored as is, so later changes made through the
        /// caller's reference show up here and in the Equals and GetHashCode results that read it.
        /// </summary>
        public HashSet<String> BasicCableAddArticles { get; }
        public String ExtensionCable { get; }
        public HashSet<String> ExtensionCableAddArticles { get; }
        public String Hint4BasicCable { get; }
        public Boolean CableTailOnly { get; }
        public Boolean AdapterCableOnly { get; }
        public String AdapterCable { get; }

        public SignalConnection(SZDouble? cableTailLength, SignalConnectionType connectionType, Boolean showCustomDisclaimer, 
            Boolean handleAs2Encoders, SZDouble? signalMaxLength, String basicCable, HashSet<String> basicCableAddArticles, 
            String extensionCable, HashSet<String> extensionCableAddArticles, String hint4BasicCable, Boolean cableTailOnly, 
            Boolean adapterCableOnly, String adapterCable)
        {
            CableTailLength = cableTailLength;
            ConnectionType = connectionType;
            ShowCustomDisclaimer = showCustomDisclaimer;
            HandleAs2Encoders = handleAs2Encoders;
            SignalMaxLength = signalMaxLength;
            BasicCable = basicCable;
            BasicCableAddArticles = basicCableAddArticles;
            ExtensionCable = extensionCable;
            ExtensionCableAddArticles = extensionCableAddArticles;
            Hint4BasicCable = hint4BasicCable;
            CableTailOnly = cableTailOnly;
            AdapterCableOnly = adapterCableOnly;
            AdapterCable = adapterCable;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact runtime type match keeps equality symmetric if SignalConnection is ever
            // subclassed.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((SignalConnection) obj);
        }

        protected bool Equals(SignalConnection other)
        {
            // Both nullable lengths go through Compare.Double.IsEqual instead of ==, in the same
            // way as the motor power connection.
            if (!Compare.Double.IsEqual(CableTailLength, other.CableTailLength)) return false;
            if (ConnectionType != other.ConnectionType) return false;
            if (ShowCustomDisclaimer != other.ShowCustomDisclaimer) return false;
            if (HandleAs2Encoders != other.HandleAs2Encoders) return false;
            if (!Compare.Double.IsEqual(SignalMaxLength, other.SignalMaxLength)) return false;
            if (!string.Equals(BasicCable, other.BasicCable)) return false;
            // Add-article sets are compared as sequences through SequenceEqualSafe, not by
            // reference.
            if (!BasicCableAddArticles.SequenceEqualSafe(other.BasicCableAddArticles)) return false;
            if (!string.Equals(ExtensionCable, other.ExtensionCable)) return false;
            if (!ExtensionCableAddArticles.SequenceEqualSafe(other.ExtensionCableAddArticles)) return false;
            if (!string.Equals(Hint4BasicCable, other.Hint4BasicCable)) return false;
            if (CableTailOnly != other.CableTailOnly) return false;
            if (AdapterCableOnly != other.AdapterCableOnly) return false;
            if (!string.Equals(AdapterCable, other.AdapterCable)) return false;

            // There is no base call, because every field that defines a signal connection has
            // already been checked above.
            return true;
        }

        public override int GetHashCode()
        {
            // HashCode.Combine takes at most eight values, so the thirteen fields are split into a
            // group of five and a group of seven. The two group hashes plus CableTailOnly then
            // form the final three-value combine.
            return HashCode.Combine(HashCode.Combine(CableTailLength, ConnectionType, ShowCustomDisclaimer, HandleAs2Encoders, 
                SignalMaxLength), HashCode.Combine(BasicCable, BasicCableAddArticles.GetEnumerableHashCode(), ExtensionCable, 
                ExtensionCableAddArticles.GetEnumerableHashCode(), Hint4BasicCable, AdapterCableOnly, AdapterCable), CableTailOnly);
        }
    }
}
