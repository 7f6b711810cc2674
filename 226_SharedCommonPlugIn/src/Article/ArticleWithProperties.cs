/*
 * An article record whose order number and type are fixed, while the graph id and properties stay
 * settable. Equality and the hash cover all four members, including the mutable ones.
 */
using System;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.PlugIn.Article
{
    /// <summary>
    /// One article of an <see cref="ArticleStore"/>: order number, type, the graph id (null until stored) and its properties.
    /// </summary>
    public class ArticleWithProperties : IEquatable<ArticleWithProperties>
    {
        public ArticleWithProperties(string orderNumber, ArticleType type, string? id = null)
        {
            OrderNumber = orderNumber;
            Type = type;
            Id = id;
        }

        public string OrderNumber { get; }

        public ArticleType Type { get; }

        /// <summary>
        /// Setting Id, or replacing Properties, changes the hash code. An article must therefore
        /// not be changed while it is a key in a hash-based collection.
        /// </summary>
        public string? Id { get; set; }

        public ArticleProperties Properties { get; set; } = new ArticleProperties();

        public bool Equals(ArticleWithProperties? other)
        {
            // Properties are compared through the static object.Equals, which handles a null on
            // either side before calling ArticleProperties' own Equals.
            return other is not null && OrderNumber == other.OrderNumber && Type == other.Type && Id == other.Id
                   && Equals(Properties, other.Properties);
        }

        public override bool Equals(object? obj) => obj is ArticleWithProperties other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(OrderNumber, Type, Id, Properties);
    }
}
