/*
 * A value type that pairs a persisted article's identity (order number, type, manufacturer name
 * and extension texts) with a quantity, and compares instances by value. Equals checks every
 * member, and GetHashCode mixes the same members so that equal instances hash alike.
 * EqualsApartFromQuantity runs the same comparison without the quantity, so callers can match
 * articles that differ only in count. Extension texts are compared entry by entry rather than by
 * reference, unless either dictionary is null.
 */
using System.Collections.Generic;

namespace Shared.Common.Infrastructure.Commons.Persistence.DataModels
{
    public struct PersistedArticleWithQuantity : System.IEquatable<PersistedArticleWithQuantity>
    {
        public readonly string OrderNumber;

        public IReadOnlyDictionary<string, string> ExtensionTexts;

        public readonly int Quantity;

        public readonly string ManufacturerName;

        /// <summary>
        /// A null manufacturer name is stored as an empty string, so an article built with null
        /// compares equal to one built with "".
        /// </summary>
        public PersistedArticleWithQuantity(string orderNumber, IReadOnlyDictionary<string, string> extensionTexts, PersistedArticleType type, int quantity, string manufacturerName)
        {
            OrderNumber = orderNumber;
            ExtensionTexts = extensionTexts;
            Type = type;
            Quantity = quantity;
            ManufacturerName = manufacturerName ?? string.Empty;
        }

        public readonly PersistedArticleType Type;

        public bool Equals(PersistedArticleWithQuantity other)
        {
            if (!string.Equals(OrderNumber, other.OrderNumber))
            {
                return false;
            }
            // When either dictionary is null, the two match only if both are null, so a null
            // dictionary and an empty one are unequal.
            if (ExtensionTexts == null || other.ExtensionTexts == null)
            {
                if (!ReferenceEquals(ExtensionTexts, other.ExtensionTexts))
                {
                    return false;
                }
            }
            else
            {
                // Equal counts plus every key being found in the other dictionary with the same
                // value prove both hold the same entries, because dictionary keys are unique. For
                // example, {a:1} against {a:2} passes the count check but fails on the value.
                if (ExtensionTexts.Count != other.ExtensionTexts.Count)
                {
                    return false;
                }
                foreach (KeyValuePair<string, string> item in ExtensionTexts)
                {
                    if (!other.ExtensionTexts.TryGetValue(item.Key, out var value) || !string.Equals(item.Value, value))
                    {
                        return false;
                    }
                }
            }
            if (Quantity != other.Quantity)
            {
                return false;
            }
            if (Type != other.Type)
            {
                return false;
            }
            if (!string.Equals(ManufacturerName, other.ManufacturerName))
            {
                return false;
            }
            return true;
        }

        public override bool Equals(object obj)
        {
            if (obj is PersistedArticleWithQuantity other)
            {
                return Equals(other);
            }
            return false;
        }

        public override int GetHashCode()
        {
            System.HashCode hashCode = default(System.HashCode);
            hashCode.Add(OrderNumber);
            hashCode.Add(Type);
            hashCode.Add(Quantity);
            hashCode.Add(ManufacturerName);
            if (ExtensionTexts != null)
            {
                // XOR of the per-entry hashes does not depend on enumeration order, so two
                // dictionaries with the same entries in a different order give the same hash, as
                // Equals requires.
                int extensionTextsHash = 0;
                foreach (KeyValuePair<string, string> extensionText in ExtensionTexts)
                {
                    extensionTextsHash ^= System.HashCode.Combine(extensionText.Key, extensionText.Value);
                }
                hashCode.Add(extensionTextsHash);
            }
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// The same checks as Equals without Quantity: two otherwise identical articles with
        /// quantities 2 and 5 return true here but false from Equals.
        /// </summary>
        public bool EqualsApartFromQuantity(PersistedArticleWithQuantity other)
        {
            if (!string.Equals(OrderNumber, other.OrderNumber))
            {
                return false;
            }
            if (Type != other.Type)
            {
                return false;
            }
            // Uses the same null and entry-by-entry rule as Equals.
            if (ExtensionTexts == null || other.ExtensionTexts == null)
            {
                if (!ReferenceEquals(ExtensionTexts, other.ExtensionTexts))
                {
                    return false;
                }
            }
            else
            {
                if (ExtensionTexts.Count != other.ExtensionTexts.Count)
                {
                    return false;
                }
                foreach (KeyValuePair<string, string> item in ExtensionTexts)
                {
                    if (!other.ExtensionTexts.TryGetValue(item.Key, out var value) || !string.Equals(item.Value, value))
                    {
                        return false;
                    }
                }
            }
            if (!string.Equals(ManufacturerName, other.ManufacturerName))
            {
                return false;
            }
            return true;
        }
    }
}
