using Cyravex.Shared;
using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Represents an article removal
/// </summary>
[PublicAPI]
public class ArticleRemoval : GraphElementRemoval
{
    /// <inheritdoc />
    internal ArticleRemoval(IReadOnlyArticle element, IReadOnlyDevice parent) : base(element, parent)
    {
    }

    /// <inheritdoc />
    internal ArticleRemoval(IReadOnlyArticle element, IReadOnlyArticleContainer parent) : base(element, parent)
    {
    }

    /// <summary>
    /// Returns the removed article
    /// </summary>
    public IReadOnlyArticle? Article => Element as IReadOnlyArticle;
    
    /// <summary>
    /// Returns the article container the article was removed from
    /// </summary>
    public IReadOnlyArticleContainer? ArticleContainer => Parent as IReadOnlyArticleContainer;
    
    /// <summary>
    /// Returns the device the article was removed from
    /// </summary>
    public IReadOnlyDevice? Device => Parent as IReadOnlyDevice;
}
