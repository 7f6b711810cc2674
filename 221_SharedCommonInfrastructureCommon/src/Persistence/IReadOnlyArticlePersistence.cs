/*
 * Reads articles back. It gives the persisted type of one article and its manufacturer name. It
 * also restores a list of SizerArticles into PersistedArticleWithQuantity entries, with a second
 * variant for non-Dq articles only.
 */
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;

namespace Shared.Common.Infrastructure.Commons.Persistence;

public interface IReadOnlyArticlePersistence
{
    PersistedArticleType GetArticleType(SizerArticle sizerArticle);
    IReadOnlyList<PersistedArticleWithQuantity> RestoreArticles(IReadOnlyList<SizerArticle> sizerArticles);
    IReadOnlyList<PersistedArticleWithQuantity> RestoreNonDqArticlesOnly(IReadOnlyList<SizerArticle> sizerArticles);
    string GetManufacturerName(SizerArticle sizerArticle);
}
