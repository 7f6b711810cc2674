/*
 * Holds one article together with its catalog name, description and image details for the fuse
 * article overview.
 */
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec;

public class FuseArticleDetailsDto
{
    public IReadOnlyArticle? Article { get; init; }

    public string? ArticleName { get; init; }

    public string? ArticleDescription { get; init; }

    public string? ArticleImageUrl { get; init; }

    public string? ArticleImage { get; init; }
}
