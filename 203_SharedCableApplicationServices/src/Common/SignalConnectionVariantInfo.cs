/*
 * Describes one signal connection variant: its connection type, the nested ConnectionVariantInfo
 * with cable references and hints, an extension cable with its extra articles, an adapter-only
 * flag, and an SMX order number and description. The class is immutable and supports cloning,
 * value equality and hashing over all seven properties. Nested objects are compared and hashed
 * through their own overrides.
 */
using System;
using System.Collections.Generic;
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Cable.ApplicationServices.Common
{
    public class SignalConnectionVariantInfo : EqualityComparerBase<SignalConnectionVariantInfo>, ICloneable<SignalConnectionVariantInfo>
    {
        public SignalConnectionType SignalConnectionType { get; }
        public ConnectionVariantInfo VariantInfo { get; }
        public string ExtensionCable { get; }
        public IEnumerable<string> AddArticlesPerExtension { get; }
        public bool AdapterCableOnly { get; }
        public string SmxOrderNumber { get; }
        public string SmxDescription { get; }

        public SignalConnectionVariantInfo(SignalConnectionType signalConnectionType,
            ConnectionVariantInfo variantInfo,
            string extensionCable,
            IEnumerable<string> addArticlesPerExtension,
            bool adapterCableOnly,
            string smxOrderNumber,
            string smxDescription)
        {
            SignalConnectionType = signalConnectionType;
            VariantInfo = variantInfo;
            ExtensionCable = extensionCable;
            AddArticlesPerExtension = addArticlesPerExtension;
            AdapterCableOnly = adapterCableOnly;
            SmxOrderNumber = smxOrderNumber;
            SmxDescription = smxDescription;
        }


        /// <summary>
        /// VariantInfo is cloned deeply, which copies its hint list and clones its cable
        /// references; the extension articles sequence is passed by reference and shared with the
        /// original.
        /// </summary>
        public SignalConnectionVariantInfo Clone()
        {
            return new SignalConnectionVariantInfo(SignalConnectionType, 
                VariantInfo.Clone(),
                ExtensionCable, 
                AddArticlesPerExtension, 
                AdapterCableOnly, 
                SmxOrderNumber,
                SmxDescription);
        }

        /// <summary>
        /// Requires the identical runtime type and compares the seven properties in declaration
        /// order, stopping at the first mismatch.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType())
                return false;
            var x = obj as SignalConnectionVariantInfo;
            if (x == null) return false;

            if (SignalConnectionType != x.SignalConnectionType) return false;
            if (!EqualityComparer<ConnectionVariantInfo>.Default.Equals(VariantInfo, x.VariantInfo)) return false;
            if (!string.Equals(ExtensionCable, x.ExtensionCable)) return false;
            if (!AddArticlesPerExtension.SequenceEqualSafe(x.AddArticlesPerExtension)) return false;
            if (AdapterCableOnly != x.AdapterCableOnly) return false;
            // The static object.Equals returns true when both SMX strings are null and otherwise
            // defers to string value equality.
            if (!Equals(SmxOrderNumber, x.SmxOrderNumber)) return false;
            if (!Equals(SmxDescription, x.SmxDescription)) return false;

            return true;
        }

        public override int GetHashCode()
        {
            // VariantInfo is hashed through a null-conditional call, so a null variant contributes
            // a null value rather than throwing.
            return HashCode.Combine(SignalConnectionType,
                VariantInfo?.GetHashCode(),
                ExtensionCable,
                AddArticlesPerExtension.GetEnumerableHashCode(),
                AdapterCableOnly,
                SmxOrderNumber,
                SmxDescription);
        }
    }
}
