using Cyravex.Shared;
using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Represents a modified property value on an article container
/// </summary>
[PublicAPI]
public class ArticleContainerChange : GraphElementChange
{
    /// <inheritdoc />
    internal ArticleContainerChange(IReadOnlyAccessor element, string propertyName) : base(element, propertyName)
    {
    }
    
    /// <summary>
    /// Returns the changed article container
    /// </summary>
    public IReadOnlyArticleContainer? ArticleContainer => Element as IReadOnlyArticleContainer;
}
