using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;

namespace Shared.Common.Infrastructure.Commons.ObjectManager;

/// <summary>
/// Write side of the project tree: creates and deletes groups, devices, containers, articles and
/// their logical connections.
/// </summary>
public interface ISizerObjectManager
{
    SizerGroup CreateSizerGroup(SizerGroup parentGroup, System.Guid sizerGroupTypeId, string groupName);
    void DeleteSizerGroup(SizerGroup sizerGroup);
    SizerDevice CreateSizerDevice(SizerGroup parentGroup, string deviceTypeId, string deviceName);
    /// <summary>
    /// Removes only the given articles; the container itself stays.
    /// </summary>
    void RemoveArticlesFromContainer(SizerArticleContainer sizerArticleContainer, IReadOnlyList<SizerArticle> articlesToDelete);
    void RemoveArticlesFromDevice(SizerDevice sizerDevice, IReadOnlyList<SizerArticle> articlesToDelete);
    string CreateArticleInArticleContainer(SizerArticleContainer sizerArticleContainer,
        PersistedArticleWithQuantity articleWithQuantity);
    /// <summary>
    /// The Csm variant below creates a different interface kind; pick the one matching the article.
    /// </summary>
    void Create24VNetWorkInterfaceForArticle(SizerArticle sizerArticle);
    void CreateCsm24VNetWorkInterfaceForArticle(SizerArticle sizerArticle);
    void ConnectArticleToNetwork(SizerArticle sizerArticle, SizerNetwork sizerNetwork);

    /// <summary>
    /// Create a Sizer Configuration object link between source object (with logical connectable interface) to target object (with logical connectable interface)
    /// </summary>
    SizerLogicalConnection CreateLogicalConnection(SizerLogicalConnectable source, SizerLogicalConnectable target, System.Guid connectionTypeId);

    /// <summary>
    /// Delete the Sizer Configuration object link between source object (with logical connectable interface) to target object (with logical connectable interface)
    /// </summary>
    void DeleteLogicalConnection(SizerObject source, SizerObject target, System.Guid connectionTypeId);

    /// <summary>
    /// Delete all logical connection from or to source object
    /// </summary>
    void DeleteAllLogicalConnections(SizerObject source);

    /// <summary>
    /// Create a dedicated Sizer article container inside the given device
    /// </summary>
    /// <remarks>
    /// Please be careful; this method will not prevent from creating containers with the same ID. Therefore, please check prior to invocation whether or not the container already exists.
    /// </remarks>
    SizerArticleContainer CreateArticleContainer(SizerDevice sizerDevice, string articleContainerType);
}
