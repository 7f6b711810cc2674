/*
 * Describes one connection from a consumer to a control cabinet as an immutable set of flags plus
 * a cable tail length, built through three factory methods that each fix the validity and support
 * flags for their case. The factories and Clone go through the internal constructor. The obsolete
 * public constructor sets every other flag false and never assigns IsCableTailOnly. Equality and
 * the hash code cover validity, tail presence, tail length, basic cable and support, but not
 * IsCableTailOnly, so two instances differing only there count as equal.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;

namespace Shared.Cable.DomainModel.Connections
{
    /// <summary>
    /// Stores the information of a connection from a component (consumer) to another (control cabinet).
    /// This object can be used to control the connection establishment between a consumer and a control cabinet.
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Global
    public class CableConnectionInfo : EqualityComparerBase<CableConnectionInfo>, Shared.Common.DomainModel.ICloneable<CableConnectionInfo>
    {
        public bool IsValidConnection { get; }

        public bool HasCableTail { get; }

        // see also: property has support
        public bool IsCableTailOnly { get; }

        /// <summary>
        /// Compared in Equals through Compare.Double.IsEqual rather than an exact == check.
        /// </summary>
        public double CableTailLength { get; }

        // who creates this objects, must check if the component (power connection) is supported
        public bool HasBasicCable { get; }

        /// <summary>
        /// Returns true, if the connection is supported.
        /// </summary>
        public bool IsConnectionSupported { get; }

        /// <summary>
        /// Invalid but supported: IsValidConnection false and IsConnectionSupported true, with no
        /// tail, no basic cable and length 0.
        /// </summary>
        public static CableConnectionInfo CreateCableConnectionInfoNoConnection()
        {
            // CableTailOnly doesn't matter!
            return new CableConnectionInfo(false, false, 0, false, true, false);
        }

        /// <summary>
        /// Valid but unsupported, with no tail, no basic cable and length 0; the only factory that
        /// sets IsConnectionSupported false.
        /// </summary>
        public static CableConnectionInfo CreateCableConnectionInfoDisclaimerOnly()
        {
            return new CableConnectionInfo(true, false, 0, false, false, false);
        }

        /// <summary>
        /// Always valid and supported; the caller's tail flag, tail length, basic cable flag and
        /// IsCableTailOnly are stored unchanged.
        /// </summary>
        public static CableConnectionInfo CreateCableConnectionInfoValidConnection(
                                                                               bool hasCableTail,
                                                                               double cableTailLength,
                                                                               bool hasBasicCable,
                                                                               bool isCableTailOnly)
        {
            return new CableConnectionInfo(true, hasCableTail, cableTailLength, hasBasicCable, true, isCableTailOnly);
        }

        /// <summary>
        /// Internal, so callers outside the assembly use the factories or the obsolete public
        /// constructor; isCableTailOnly comes last in the argument order.
        /// </summary>
        internal CableConnectionInfo(bool isValidConnection,
                                     bool hasCableTail,
                                     double cableTailLength,
                                     bool hasBasicCable,
                                     bool isConnectionSupported,
                                     bool isCableTailOnly)
        {
            IsValidConnection = isValidConnection;
            HasCableTail = hasCableTail;
            CableTailLength = cableTailLength;
            HasBasicCable = hasBasicCable;
            IsConnectionSupported = isConnectionSupported;
            IsCableTailOnly = isCableTailOnly;

        }

        [Obsolete($"Please use one of the \"Create...\" methods to create an instance of the new Smc40Info to provide a CableConnectionInfo object to SMC40 info object.")]
        public CableConnectionInfo()
        {
            IsValidConnection = false;
            HasCableTail = false;
            CableTailLength = 0;
            HasBasicCable = false;
            IsConnectionSupported = false;
        }

        public CableConnectionInfo Clone()
        {
            return new CableConnectionInfo(
                IsValidConnection,
                HasCableTail,
                CableTailLength,
                HasBasicCable,
                IsConnectionSupported,
                IsCableTailOnly
            );
        }

        /// <summary>
        /// A logical comparison needs to be implemented because of the Connect feature of components.
        /// Please handle with care.                         
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // The runtime types must match exactly, so a subclass instance never equals a base
            // instance, and the cast below cannot fail.
            if (obj.GetType() != GetType())
                return false;
        
            return Equals((CableConnectionInfo) obj);

        }

        protected bool Equals(CableConnectionInfo other)
        {
            // Fields are checked one by one and the first mismatch returns false; IsCableTailOnly
            // is not among them.
            if (IsValidConnection != other.IsValidConnection)
                return false;

            if (HasCableTail != other.HasCableTail)
                return false;

            if (!Compare.Double.IsEqual(CableTailLength, other.CableTailLength))
                return false;

            if (HasBasicCable != other.HasBasicCable)
                return false;

            if (IsConnectionSupported != other.IsConnectionSupported)
                return false;

            return true;
        }

        /// <summary>
        /// Combines the same five fields that Equals compares and leaves out IsCableTailOnly, so
        /// equal instances get equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(
                IsValidConnection,
                HasCableTail,
                CableTailLength,
                HasBasicCable,
                IsConnectionSupported
            );

        }
    }
}
