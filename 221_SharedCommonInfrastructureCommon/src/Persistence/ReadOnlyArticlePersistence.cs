/*
 * Reads stored articles through the property persistence and turns them into persisted articles
 * with quantities. For each article it reads the type, manufacturer name, order number and
 * extension texts. Articles that equal an earlier one apart from quantity are merged into a single
 * entry, whose quantity grows by one for each duplicate. RestoreArticles takes every article,
 * while RestoreNonDqArticlesOnly first drops those whose ArticleAtConnectionType reports
 * IsDriveCliqRelevant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Common.Infrastructure.Commons.Persistence;

public class ReadOnlyArticlePersistence : IReadOnlyArticlePersistence
{
    private IReadOnlyPropertyPersistence ReadOnlyPropertyPersistence { get; }

    public ReadOnlyArticlePersistence(IReadOnlyPropertyPersistence readOnlyPropertyPersistence)
    {
        ReadOnlyPropertyPersistence = readOnlyPropertyPersistence;
    }

    public PersistedArticleType GetArticleType(SizerArticle sizerArticle)
    {
        // A missing property counts as "0", and only the exact string "1" gives PrimaryProduct, so
        // this method never returns UNKNOWN.
        var isPrimaryArticle = ReadOnlyPropertyPersistence.ReadString(sizerArticle, "isPrimaryArticle") ?? "0";
        if (isPrimaryArticle == "1")
        {
            return PersistedArticleType.PrimaryProduct;
        }

        return PersistedArticleType.AdditionalProduct;
    }

    public IReadOnlyList<PersistedArticleWithQuantity> RestoreArticles(IReadOnlyList<SizerArticle> sizerArticles)
    {
        var articlesWithQuantity = new List<PersistedArticleWithQuantity>();
        // Empty input returns the new empty list without reading any property.
        if (!sizerArticles.Any())
        {
            return articlesWithQuantity;
        }

        foreach (var sizerArticle in sizerArticles)
        {
            articlesWithQuantity = CreateAndAddArticleToArticlesWithQuantityList(sizerArticle, articlesWithQuantity);
        }

        return articlesWithQuantity;
    }

    public IReadOnlyList<PersistedArticleWithQuantity> RestoreNonDqArticlesOnly(IReadOnlyList<SizerArticle> sizerArticles)
    {
        var articlesWithQuantity = new List<PersistedArticleWithQuantity>();
        if (!sizerArticles.Any())
        {
            return articlesWithQuantity;
        }

        foreach (var sizerArticle in sizerArticles)
        {
            var articleAtConnectionType = ReadOnlyPropertyPersistence.ReadEnum<ArticleAtConnectionType>(sizerArticle, "ArticleAtConnectionType");
            // An article with no stored connection type reads as null and is kept, as is one whose
            // type is not relevant.
            var isDriveCliqRelevant = articleAtConnectionType?.IsDriveCliqRelevant() == true;

            if (!isDriveCliqRelevant)
            {
                articlesWithQuantity = CreateAndAddArticleToArticlesWithQuantityList(sizerArticle, articlesWithQuantity);
            }
        }

        return articlesWithQuantity;
    }

    public string GetManufacturerName(SizerArticle sizerArticle)
    {
        return ReadOnlyPropertyPersistence.ReadString(sizerArticle, "ManufacturerName") ?? string.Empty;
    }

    /// <summary>
    /// Changes the passed list in place and returns the same instance. A matching entry is removed
    /// and added again with its quantity plus one, keeping the existing entry's other fields, so it
    /// moves to the end of the list. For example, articles A, B, A give [B, A with quantity 2].
    /// </summary>
    internal List<PersistedArticleWithQuantity> CreateAndAddArticleToArticlesWithQuantityList(SizerArticle sizerArticle, List<PersistedArticleWithQuantity> existingArticlesWithQuantity)
    {
        var articleWithQuantity = CreateArticleWithQuantity(sizerArticle);
        if (TryGetExistingArticleWithQuantity(articleWithQuantity, existingArticlesWithQuantity, out var existingArticle))
        {
            existingArticlesWithQuantity.Remove(existingArticle);
            articleWithQuantity = new PersistedArticleWithQuantity(existingArticle.OrderNumber,
                existingArticle.ExtensionTexts,
                existingArticle.Type,
                existingArticle.Quantity + 1,
                existingArticle.ManufacturerName);
        }

        existingArticlesWithQuantity.Add(articleWithQuantity);
        return existingArticlesWithQuantity;
    }

    internal static bool TryGetExistingArticleWithQuantity(PersistedArticleWithQuantity articleToSearchFor,
        IReadOnlyList<PersistedArticleWithQuantity> articlesWithQuantity,
        out PersistedArticleWithQuantity articleWithQuantity)
    {
        // The match ignores quantity. A match counts as found when the result differs from the
        // type's default, since FirstOrDefault returns default when nothing matches.
        articleWithQuantity = articlesWithQuantity.FirstOrDefault(x => x.EqualsApartFromQuantity(articleToSearchFor));
        return EqualityComparer<PersistedArticleWithQuantity>.Default.Equals(articleWithQuantity, default) == false;
    }

    /// <summary>
    /// Each newly read article starts with quantity 1;
    /// CreateAndAddArticleToArticlesWithQuantityList raises it when it merges duplicates.
    /// </summary>
    internal PersistedArticleWithQuantity CreateArticleWithQuantity(SizerArticle sizerArticle)
    {
        var articleType = GetArticleType(sizerArticle);
        var manufacturerName = ReadOnlyPropertyPersistence.ReadString(sizerArticle, "ManufacturerName") ?? string.Empty;
        var mlfb = ReadOnlyPropertyPersistence.GetMlfb(sizerArticle);
        var extensionTexts = ReadOnlyPropertyPersistence.GetExtensionTexts(sizerArticle);
        return new PersistedArticleWithQuantity(mlfb,
            extensionTexts,
            articleType,
            1,
            manufacturerName);
    }
}
