/*
 * Adds an order number to article store properties and includes it, together with the base
 * comparison, in equality and hashing.
 */
using System;

namespace Shared.Common.PlugIn.Article
{
    public sealed class IntegratedStoreProperties : ArticleStoreProperties, IEquatable<IntegratedStoreProperties>
    {
        public string? OrderNumber { get; set; }

        public override bool Equals(object? obj)
        {
            // Objects of any other type cast to null, which the typed overload rejects.
            return Equals(obj as IntegratedStoreProperties);
        }

        public bool Equals(IntegratedStoreProperties? other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return other is not null
                   && base.Equals(other)
                   && OrderNumber == other.OrderNumber;
        }

        public override int GetHashCode()
        {
            // Combines the same parts Equals compares, so equal instances hash alike.
            return HashCode.Combine(base.GetHashCode(), OrderNumber);
        }
    }
}
