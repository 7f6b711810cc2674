using Cyravex.Shared;
using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Represents an article container removal
/// </summary>
[PublicAPI]
public class ArticleContainerRemoval : GraphElementRemoval
{
    /// <inheritdoc />
    internal ArticleContainerRemoval(IReadOnlyArticleContainer element, IReadOnlyDevice parent) : base(element, parent)
    {
    }

    /// <inheritdoc />
    internal ArticleContainerRemoval(IReadOnlyArticleContainer element, IReadOnlyExtensibleGroup parent) : base(element, parent)
    {
    }

    /// <summary>
    /// Returns the removed article container
    /// </summary>
    public IReadOnlyArticleContainer? ArticleContainer => Element as IReadOnlyArticleContainer;
    
    /// <summary>
    /// Returns the device the article container was removed from
    /// </summary>
    public IReadOnlyDevice? Device => Parent as IReadOnlyDevice;

    /// <summary>
    /// Returns the extensible group the article container was removed from
    /// </summary>
    public IReadOnlyExtensibleGroup? ExtensibleGroup => Parent as IReadOnlyExtensibleGroup;
}
