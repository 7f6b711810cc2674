using Desktop.Common.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;

namespace Desktop.Converter.PlugIn.Types.Common;

public static class ConverterArticleHelper
{
    /// <summary>
    /// Returns the stored articles with the primary swapped for migratedFullArticle, which keeps
    /// the old primary's type, quantity and manufacturer; without a stored primary it is added
    /// once, with no manufacturer. Secondary removals and additions from
    /// every update are then applied. A null container or empty article gives an empty list.
    /// </summary>
    public static IEnumerable<ArticleWithQuantity> MigrateArticlesInContainer(IReadOnlyArticleContainer? container, string? migratedFullArticle, IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
    {
        if (container == null)
        {
            return new List<ArticleWithQuantity>();
        }

        if (string.IsNullOrEmpty(migratedFullArticle))
        {
            return new List<ArticleWithQuantity>();
        }
        var complete = ArticleSerializationHelper
            .RestoreArticlesInArticleContainer(container).ToList();
        var primaryArticle = complete.FirstOrDefault(a => a.Type == ArticleType.PrimaryProduct);
        var migratedArticle = new ArticleWithQuantity(migratedFullArticle, primaryArticle?.Type ?? ArticleType.PrimaryProduct, primaryArticle?.Quantity ?? 1, primaryArticle?.ManufacturerName);
        complete.Remove(primaryArticle);
        complete.Add(migratedArticle);
        var removedSecondaryArticles = new List<ArticleWithQuantity>();
        var addedSecondaryArticles = new List<ArticleWithQuantity>();
        foreach (var updatedArticle in updatedArticles)
        {
            removedSecondaryArticles.AddRange(updatedArticle.GetRemovedSecondaryOrderNumbers());
            addedSecondaryArticles.AddRange(updatedArticle.GetAddedSecondaryOrderNumbers());
        }
        
        // Removals run before additions, so an article that one update removes and another adds
        // stays in the result.
        complete.RemoveAll(x => removedSecondaryArticles.Contains(x));
        complete.AddRange(addedSecondaryArticles);

        return complete;
    }
}
