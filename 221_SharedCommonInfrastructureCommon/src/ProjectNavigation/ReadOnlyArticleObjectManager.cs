/*
 * Turns the string object IDs returned by a read-only object manager into typed article and
 * container objects. Containers and articles can be looked up under a device or a group, either
 * narrowed to one container or with some container types left out. Single-container lookups return
 * null when the manager gives a null or empty ID. List lookups wrap every ID they get, in the
 * order given, empty ones included. Each list result is a new list, so later changes in the
 * project do not show up in it.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.Infrastructure.Commons.ObjectManager;

namespace Shared.Common.Infrastructure.Commons.ProjectNavigation
{
    public class ReadOnlyArticleObjectManager : IReadOnlyArticleObjectManager
    {
        public ReadOnlyArticleObjectManager(IReadOnlyObjectManager readOnlyObjectManager)
        {
            ReadOnlyObjectManager = readOnlyObjectManager;
        }

        private IReadOnlyObjectManager ReadOnlyObjectManager { get; }

        public IReadOnlyList<SizerArticleContainer> GetArticleContainers(SizerDevice sizerDevice)
        {
            return CreateSizerArticleContainers(
                ReadOnlyObjectManager.GetArticleContainersFromDevice(sizerDevice.ObjectId));
        }

        /// <summary>
        /// The exclusion list is forwarded unchanged to the manager.
        /// </summary>
        public IReadOnlyList<SizerArticleContainer> GetArticleContainers(SizerDevice sizerDevice,
            ICollection<string> excludedContainerTypes)
        {
            return CreateSizerArticleContainers(ReadOnlyObjectManager.GetArticleContainersFromDevice(
                sizerDevice.ObjectId, excludedContainerTypes));
        }

        public IReadOnlyList<SizerArticleContainer> GetArticleContainers(SizerGroup sizerGroup)
        {
            return CreateSizerArticleContainers(
                ReadOnlyObjectManager.GetArticleContainersFromGroup(sizerGroup.ObjectId));
        }

        public IReadOnlyList<SizerArticleContainer> GetArticleContainers(SizerGroup sizerGroup,
            ICollection<string> excludedContainerTypes)
        {
            return CreateSizerArticleContainers(ReadOnlyObjectManager.GetArticleContainersFromGroup(sizerGroup.ObjectId,
                excludedContainerTypes));
        }

        /// <summary>
        /// A null or empty ID from the manager yields null rather than a container with an empty
        /// ID.
        /// </summary>
        public SizerArticleContainer? GetArticleContainer(SizerDevice sizerDevice, string containerId)
        {
            var value = ReadOnlyObjectManager.GetArticleContainerFromDevice(sizerDevice.ObjectId, containerId);

            if (!string.IsNullOrEmpty(value))
            {
                return new SizerArticleContainer(value);
            }

            return null;
        }

        /// <summary>
        /// Looks up by container type instead of by container ID, with the same null rule.
        /// </summary>
        public SizerArticleContainer? GetArticleContainerOfType(SizerDevice sizerDevice, string containerTypeId)
        {
            var value =
                ReadOnlyObjectManager.GetArticleContainerOfTypeFromDevice(sizerDevice.ObjectId, containerTypeId);

            if (!string.IsNullOrEmpty(value))
            {
                return new SizerArticleContainer(value);
            }

            return null;
        }

        /// <summary>
        /// Group counterpart of the device lookup by container ID, with the same null rule.
        /// </summary>
        public SizerArticleContainer? GetArticleContainer(SizerGroup sizerGroup, string containerId)
        {
            var value = ReadOnlyObjectManager.GetArticleContainerFromGroup(sizerGroup.ObjectId, containerId);

            if (!string.IsNullOrEmpty(value))
            {
                return new SizerArticleContainer(value);
            }

            return null;
        }

        /// <summary>
        /// Group counterpart of the device lookup by container type, with the same null rule.
        /// </summary>
        public SizerArticleContainer? GetArticleContainerOfType(SizerGroup sizerGroup, string containerTypeId)
        {
            var value = ReadOnlyObjectManager.GetArticleContainerOfTypeFromGroup(sizerGroup.ObjectId, containerTypeId);
            if (!string.IsNullOrEmpty(value))
            {
                return new SizerArticleContainer(value);
            }

            return null;
        }

        public IReadOnlyList<SizerArticle> GetArticles(SizerDevice sizerDevice)
        {
            return CreateSizerArticles(ReadOnlyObjectManager.GetArticlesFromDevice(sizerDevice.ObjectId));
        }

        /// <summary>
        /// Articles of one container under the device, chosen by container ID.
        /// </summary>
        public IReadOnlyList<SizerArticle> GetArticles(SizerDevice sizerDevice, string containerId)
        {
            return CreateSizerArticles(ReadOnlyObjectManager.GetArticlesFromDevice(sizerDevice.ObjectId, containerId));
        }


        public IReadOnlyList<SizerArticle> GetArticles(SizerGroup sizerGroup)
        {
            return CreateSizerArticles(ReadOnlyObjectManager.GetArticlesFromGroup(sizerGroup.ObjectId));
        }

        public IReadOnlyList<SizerArticle> GetArticles(SizerGroup sizerGroup, string containerId)
        {
            return CreateSizerArticles(ReadOnlyObjectManager.GetArticlesFromGroup(sizerGroup.ObjectId, containerId));
        }

        /// <summary>
        /// Uses the container's own object ID, so no device or group is needed.
        /// </summary>
        public IReadOnlyList<SizerArticle> GetArticlesFromContainer(SizerArticleContainer container)
        {
            return CreateSizerArticles(ReadOnlyObjectManager.GetArticlesFromContainer(container.ObjectId));
        }
        /// <summary>
        /// Shared wrapping helpers, internal so other types in the assembly can reuse them; a null
        /// list makes Select throw ArgumentNullException.
        /// </summary>
        internal static IReadOnlyList<SizerArticleContainer> CreateSizerArticleContainers(
            IReadOnlyList<string> containers)
        {
            return containers.Select(container => new SizerArticleContainer(container)).ToList();
        }

        internal static IReadOnlyList<SizerArticle> CreateSizerArticles(IReadOnlyList<string> articles)
        {
            return articles.Select(article => new SizerArticle(article)).ToList();
        }
    }
}
