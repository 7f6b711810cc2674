/*
 * Converts article types between the domain enum and its persisted enum in both directions, as
 * extension methods that pair members of the same name (UNKNOWN, PrimaryProduct,
 * AdditionalProduct). Any value outside those three throws UnreachableException instead of being
 * mapped silently; an undefined integer cast to either enum is one example.
 */
using System.Diagnostics;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.Infrastructure.Commons.Persistence.DataModels;

public static class ArticleTypeMapper
{
    public static ArticleType ToDomain(this PersistedArticleType source)
    {
        ArticleType result;
        switch (source)
        {
            case PersistedArticleType.UNKNOWN: result = ArticleType.UNKNOWN; break;
            case PersistedArticleType.PrimaryProduct: result = ArticleType.PrimaryProduct; break;
            case PersistedArticleType.AdditionalProduct: result = ArticleType.AdditionalProduct; break;
            // A member added to either enum needs a matching case in both methods, or converting
            // that value will throw here.
            default:
                throw new UnreachableException($"Unknown enum value: {source}");
        }

        return result;
    }

    public static PersistedArticleType ToPersisted(this ArticleType source)
    {
        PersistedArticleType result;
        switch (source)
        {
            case ArticleType.UNKNOWN: result = PersistedArticleType.UNKNOWN; break;
            case ArticleType.PrimaryProduct: result = PersistedArticleType.PrimaryProduct; break;
            case ArticleType.AdditionalProduct: result = PersistedArticleType.AdditionalProduct; break;
            default:
                throw new UnreachableException($"Unknown enum value: {source}");
        }

        return result;
    }
}
