/*
 * Sorts articles into DQ and non-DQ ones by the ArticleAtConnectionType enum stored on each
 * article, and removes either group or a single matching article from a container. An article is
 * DQ when that value is present and IsDriveCliqRelevant is true, and non-DQ when the value is
 * missing or not relevant; a null article belongs to neither. Null containers or devices yield
 * empty sequences or are ignored.
 */
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.PlugIn.Types;

public static class DqArticleHelper
{
    public static void RemoveDqArticles(IArticleContainer container)
    {
        if (container == null) return;
        // ToArray runs the lazy filter before Remove changes the container.
        var articles = GetDqArticles(container).ToArray();
        container.Remove(articles);
    }
    public static void RemoveNonDqArticles(IArticleContainer container)
    {
        if (container == null) return;
        var articles = GetNonDqArticles(container).ToArray();
        container.Remove(articles);
    }

    public static void RemoveArticlesToBeUpdated(IArticleContainer container, CableArticleInformation connectionArticleToUpdate)
    {
        if (container == null) return;
        var articles = new List<IReadOnlyArticle>();
        // Removes at most one article: the first whose stored connection type equals the one
        // given.
        var articleToRemove = GetArticles(container, connectionArticleToUpdate.ArticleAtConnectionType);
        articles.Add(articleToRemove);
        container.Remove(articles.ToArray());
    }

    public static IEnumerable<IReadOnlyArticle> GetDqArticles(IReadOnlyArticleContainer container)
    {
        // The Where query is lazy, so the articles are filtered again each time the result is
        // enumerated.
        return container?.GetArticles().Where(IsDqArticle) ?? Array.Empty<IReadOnlyArticle>();
    }

    public static IEnumerable<IReadOnlyArticle> GetNonDqArticles(IReadOnlyArticleContainer container)
    {
        return container?.GetArticles().Where(IsNonDqArticle) ?? Array.Empty<IReadOnlyArticle>();
    }

    public static IEnumerable<IReadOnlyArticle> GetDqArticles(IReadOnlyDevice device)
    {
        return device?.GetArticles().Where(IsDqArticle) ?? Array.Empty<IReadOnlyArticle>();
    }
    public static IEnumerable<IReadOnlyArticle> GetNonDqArticles(IReadOnlyDevice device)
    {
        return device?.GetArticles().Where(IsNonDqArticle) ?? Array.Empty<IReadOnlyArticle>();
    }

    public static IReadOnlyArticle GetArticles(IReadOnlyArticleContainer container, ArticleAtConnectionType articleAtConnectionType)
    {
        // Only an exact enum match counts; the result is null when nothing matches or the
        // container is null.
        var articles = container?.GetArticles().Where(x => HasArticleAtConnectionType(x, articleAtConnectionType)) ?? Array.Empty<IReadOnlyArticle>();

        return articles.FirstOrDefault();
    }


    private static bool IsDqArticle(IReadOnlyArticle article)
    {
        if (article == null) return false;
        var isDqArticle = article.RestoreEnum<ArticleAtConnectionType>("ArticleAtConnectionType");
        return isDqArticle != null && isDqArticle.Value.IsDriveCliqRelevant();
    }

    private static bool HasArticleAtConnectionType(IReadOnlyArticle article, ArticleAtConnectionType articleAtConnectionType)
    {
        if (article == null) return false;
        var restriction = article.RestoreEnum<ArticleAtConnectionType>("ArticleAtConnectionType");
        if (restriction == null) return false;
        return restriction.Value == articleAtConnectionType;
    }
    private static bool IsNonDqArticle(IReadOnlyArticle article)
    {
        if (article == null) return false;
        var restriction = article.RestoreEnum<ArticleAtConnectionType>("ArticleAtConnectionType");
        // Unlike IsDqArticle, a missing value counts here, so an article without the property is
        // non-DQ.
        return restriction == null || !restriction.Value.IsDriveCliqRelevant();
    }
}
