using Cyravex.Shared;
using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Represents a modified property value on an article
/// </summary>
[PublicAPI]
public class ArticleChange : GraphElementChange
{
    /// <inheritdoc />
    internal ArticleChange(IReadOnlyAccessor element, string propertyName) : base(element, propertyName)
    {
    }

    /// <summary>
    /// Returns the changed article
    /// </summary>
    public IReadOnlyArticle? Article => Element as IReadOnlyArticle;
}
