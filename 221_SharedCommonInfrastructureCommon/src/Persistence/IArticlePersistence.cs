/*
 * Extends IReadOnlyArticlePersistence with writes: deleting articles from a container, storing one
 * article with its quantity and returning the created SizerArticle, and giving an article a 24V
 * network interface or a network connection.
 */
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;

namespace Shared.Common.Infrastructure.Commons.Persistence;

public interface IArticlePersistence : IReadOnlyArticlePersistence
{
    /// <summary>
    /// The write counterpart of RestoreNonDqArticlesOnly in the base interface.
    /// </summary>
    void DeleteNonDqArticlesOnlyFromContainer(SizerArticleContainer sizerArticleContainer, IReadOnlyList<SizerArticle> sizerArticles);
    void DeleteArticlesFromContainer(SizerArticleContainer sizerArticleContainer, IReadOnlyList<SizerArticle> sizerArticles);

    SizerArticle StoreOneArticleInArticleContainer(SizerArticleContainer sizerArticleContainer,
        PersistedArticleWithQuantity articleWithQuantity);
    void Create24VNetWorkInterfaceForArticle(SizerArticle sizerArticle);
    void ConnectArticleToNetwork(SizerArticle sizerArticle, SizerNetwork sizerNetwork);
}
