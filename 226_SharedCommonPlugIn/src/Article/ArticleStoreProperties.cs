using System;
using Shared.Common.PlugIn.SerializationHelper;

namespace Shared.Common.PlugIn.Article
{
    /// <summary>
    /// Properties of an article container (an <see cref="ArticleStore"/>): its name and its sub type.
    /// Derived stores add their own fields and compare them on top of these.
    /// </summary>
    public class ArticleStoreProperties : IEquatable<ArticleStoreProperties>
    {
        public string? Name { get; set; }

        public SerializableEnumBase? SubType { get; set; }

        public bool Equals(ArticleStoreProperties? other)
        {
            return other is not null && Name == other.Name && SubType == other.SubType;
        }

        public override bool Equals(object? obj) => obj is ArticleStoreProperties other && other.GetType() == GetType() && Equals(other);

        public override int GetHashCode() => HashCode.Combine(Name, SubType);
    }
}
