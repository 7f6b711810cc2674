using System;

namespace Shared.Common.PlugIn.Article
{
    /// <summary>
    /// Properties stored with one article of an <see cref="ArticleStore"/>; derived configurations add their own.
    /// </summary>
    public class ArticleProperties : IEquatable<ArticleProperties>
    {
        public string? Manufacturer { get; set; }

        public bool Equals(ArticleProperties? other)
        {
            return other is not null && Manufacturer == other.Manufacturer;
        }

        public override bool Equals(object? obj) => obj is ArticleProperties other && other.GetType() == GetType() && Equals(other);

        public override int GetHashCode() => HashCode.Combine(Manufacturer);
    }
}
