using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Cable.ApplicationServices.Common
{
    /// <summary>
    /// Describes one connection variant: whether it has a cable tail, whether extension is allowed,
    /// the hints shown to the user, and the cable references.
    /// </summary>
    public class ConnectionVariantInfo : EqualityComparerBase<ConnectionVariantInfo>, ICloneable<ConnectionVariantInfo>
    {
        /// <summary>
        /// Has the cable a connection / cable tail or is it directly attached at the inverter or motor?
        /// only relevant for power cable
        /// </summary>
        public bool HasCableTail { get; }

        /// <summary>
        /// Extension of basic power-, signal or SMX cable allowed, By power or signal- or SMX cable extension hints at user are needed.
        /// </summary>
        public bool IsExtensionAllowed { get; }

        /// <summary>
        /// currently used for power cable, signal or SMX cable extension
        /// </summary>
        public IEnumerable<string> Hints4BasicCable { get; }

        /// <summary>
        /// The two cable references Basic and Adapter
        /// </summary>
        public ConnectionCableRefs CableReferences { get; }

        public ConnectionVariantInfo(bool hasCableTail,
            bool isExtensionAllowed,
            IEnumerable<string> hints4BasicCable,
            ConnectionCableRefs cableReferences)
        {
            HasCableTail = hasCableTail;
            IsExtensionAllowed = isExtensionAllowed;
            Hints4BasicCable = hints4BasicCable;
            CableReferences = cableReferences;
        }

        #region [Not used but important for clone] 

        /// <summary>
        /// Hints are copied into a new list and the references are cloned, so the clone shares no
        /// mutable sequence with its source. Both must be non-null or Clone throws.
        /// </summary>
        public ConnectionVariantInfo Clone()
        {
            return new ConnectionVariantInfo(HasCableTail,
                IsExtensionAllowed,
                new List<string>(Hints4BasicCable),
                CableReferences.Clone());
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType())
                return false;
            var x = obj as ConnectionVariantInfo;
            if (x == null) return false;

            if (HasCableTail != x.HasCableTail) return false;
            if (IsExtensionAllowed != x.IsExtensionAllowed) return false;
            if (!Hints4BasicCable.SequenceEqualSafe(x.Hints4BasicCable)) return false;
            if (!EqualityComparer<ConnectionCableRefs>.Default.Equals(CableReferences, x.CableReferences)) return false;

            return true;
        }

        public override int GetHashCode()
        {
            // CableReferences is hashed through its own GetHashCode, which matches the value
            // equality used in Equals.
            return HashCode.Combine(HasCableTail,
                IsExtensionAllowed,
                Hints4BasicCable.GetEnumerableHashCode(),
                CableReferences);
        }

        #endregion
    }
}
