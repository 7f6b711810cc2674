/*
 * Read-only queries for article containers and their articles, each offered for a SizerDevice and
 * for a SizerGroup. The container overloads list all containers, list them minus excluded
 * container types, or fetch one container by its id or by its type id. Articles can be listed for
 * the whole owner, for one container id, or for a given container object.
 */
using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Common.Infrastructure.Commons.ObjectManager;

public interface IReadOnlyArticleObjectManager
{
    IReadOnlyList<SizerArticleContainer> GetArticleContainers(SizerDevice sizerDevice);
    IReadOnlyList<SizerArticleContainer> GetArticleContainers(SizerDevice sizerDevice, ICollection<string> excludedContainerTypes);
    IReadOnlyList<SizerArticleContainer> GetArticleContainers(SizerGroup sizerGroup);
    IReadOnlyList<SizerArticleContainer> GetArticleContainers(SizerGroup sizerGroup, ICollection<string> excludedContainerTypes);
    SizerArticleContainer GetArticleContainer(SizerDevice sizerDevice, string containerId);
    /// <summary>
    /// Matches on the container type id, whereas GetArticleContainer matches on the container's own
    /// id.
    /// </summary>
    SizerArticleContainer GetArticleContainerOfType(SizerDevice sizerDevice, string containerTypeId);
    SizerArticleContainer GetArticleContainer(SizerGroup sizerGroup, string containerId);
    SizerArticleContainer GetArticleContainerOfType(SizerGroup sizerGroup, string containerTypeId);
    IReadOnlyList<SizerArticle> GetArticles(SizerDevice sizerDevice);
    IReadOnlyList<SizerArticle> GetArticles(SizerDevice sizerDevice, string containerId);
    IReadOnlyList<SizerArticle> GetArticles(SizerGroup sizerGroup);
    IReadOnlyList<SizerArticle> GetArticles(SizerGroup sizerGroup, string containerId);
    IReadOnlyList<SizerArticle> GetArticlesFromContainer(SizerArticleContainer container);
}
