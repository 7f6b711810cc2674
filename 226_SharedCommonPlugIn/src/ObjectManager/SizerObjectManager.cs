/*
 * Turns Sizer navigation handles, each identified by an ObjectId string, into objects of the
 * current plugin graph, and creates, removes, wires or disconnects them there. New objects are
 * handed back as fresh handles that wrap the created object's Id. The graph is fetched from the
 * injected accessor on every access, so each operation works on whichever graph is current at that
 * moment. Missing groups, devices and containers mostly raise InvalidOperationException, while
 * article creation and network-interface setup quietly skip a missing object. Logical-connection
 * deletion first checks whether the source has been detached from its parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SharedCommonInfraCommons = Shared.Common.Infrastructure.Commons;

namespace Shared.Common.PlugIn.ObjectManager;

public sealed class SizerObjectManager : SharedCommonInfraCommons.ObjectManager.ISizerObjectManager
{
    #region construction

    public SizerObjectManager(Accessors.Abstractions.IGraphAccessor graphAccessor)
    {
        _graphAccessor = graphAccessor;
    }

    #endregion

    #region fields

    private readonly Shared.Common.PlugIn.Accessors.Abstractions.IGraphAccessor _graphAccessor;

    #endregion

    #region properties

    /// <summary>
    /// Read through the accessor on each use rather than cached, so a graph swapped in between
    /// calls is picked up.
    /// </summary>
    private Cyravex.Plugin.IGraph Graph => _graphAccessor.Current;

    #endregion

    #region methods

    public SharedCommonInfraCommons.ProjectNavigation.SizerGroup CreateSizerGroup(
        SharedCommonInfraCommons.ProjectNavigation.SizerGroup parentGroup, Guid sizerGroupTypeId, string groupName)
    {
        // Throws before anything is created if the parent group id is not in the graph.
        var tstParentGroup = GetTstGroup(parentGroup.ObjectId);
        // The type id is passed in its default Guid string form, the hyphenated "D" format.
        var sizerGroup = tstParentGroup.CreateGroup(groupName, sizerGroupTypeId.ToString());
        return new SharedCommonInfraCommons.ProjectNavigation.SizerGroup(sizerGroup.Id);
    }

    public void DeleteSizerGroup(SharedCommonInfraCommons.ProjectNavigation.SizerGroup sizerGroup)
    {
        // The lookup throws when the id is unknown, so Remove is only reached with an existing
        // group.
        var group = GetTstGroup(sizerGroup.ObjectId);
        Graph.Remove(group);
    }

    public SharedCommonInfraCommons.ProjectNavigation.SizerDevice CreateSizerDevice(
        SharedCommonInfraCommons.ProjectNavigation.SizerGroup parentGroup, string deviceTypeId, string deviceName)
    {
        return CreateDeviceInternal(parentGroup, deviceTypeId, deviceName);
    }

    public void RemoveArticlesFromContainer(
        SharedCommonInfraCommons.ProjectNavigation.SizerArticleContainer sizerArticleContainer,
        IReadOnlyList<SharedCommonInfraCommons.ProjectNavigation.SizerArticle> articlesToDelete)
    {
        var articleContainer = Graph.GetArticleContainer(sizerArticleContainer.ObjectId);

        var containerArticles = articleContainer.GetArticles();
        // The filter keeps each container article whose Id matches any handle in the list. Handles
        // absent from the container are ignored: with articles A, B, C and a list of A and D, only
        // A is removed.
        var articlesToRemove = containerArticles.Where(article => articlesToDelete.Any(sizerArticle =>
            sizerArticle.ObjectId == article.Id));

        // The lazy query is evaluated here, once, and the resulting array is passed to Remove.
        articleContainer.Remove(articlesToRemove.ToArray());
    }

    public void RemoveArticlesFromDevice(
        SharedCommonInfraCommons.ProjectNavigation.SizerDevice sizerDevice,
        IReadOnlyList<SharedCommonInfraCommons.ProjectNavigation.SizerArticle> articlesToDelete)
    {
        var device = Graph.GetDevice(sizerDevice.ObjectId);

        var deviceArticles = device.GetArticles();
        // Same matching as for containers, applied to the articles held directly by the device.
        var articlesToRemove = deviceArticles.Where(article => articlesToDelete.Any(sizerArticle =>
            sizerArticle.ObjectId == article.Id));

        device.Remove(articlesToRemove.ToArray());
    }

    public string CreateArticleInArticleContainer(
        SharedCommonInfraCommons.ProjectNavigation.SizerArticleContainer sizerArticleContainer,
        SharedCommonInfraCommons.Persistence.DataModels.PersistedArticleWithQuantity articleWithQuantity)
    {
        var tstArticleContainer = Graph.GetArticleContainer(sizerArticleContainer.ObjectId);

        // A missing container yields an empty id instead of an exception, unlike
        // CreateArticleContainer.
        if (tstArticleContainer is null) return string.Empty;

        var tstArticle = tstArticleContainer.CreateArticle(articleWithQuantity.OrderNumber);
        // Extension texts are copied onto the article after creation; the quantity part of the
        // persisted data is not applied here.
        tstArticle.ExtensionTexts = articleWithQuantity.ExtensionTexts;
        return tstArticle.Id;
    }

    public void Create24VNetWorkInterfaceForArticle(SharedCommonInfraCommons.ProjectNavigation.SizerArticle sizerArticle)
    {
        var tstArticle = Graph.GetArticle(sizerArticle.ObjectId);

        // Does nothing when the article id is not found.
        tstArticle?.CreateNetworkInterface(NetworkInterfaceDefinitions.Dc24Volt);
    }

    public void CreateCsm24VNetWorkInterfaceForArticle(SharedCommonInfraCommons.ProjectNavigation.SizerArticle sizerArticle)
    {
        var tstArticle = Graph.GetArticle(sizerArticle.ObjectId);

        tstArticle?.CreateNetworkInterface(NetworkInterfaceDefinitions.CsmDc24Volt);
    }

    public void ConnectArticleToNetwork(SharedCommonInfraCommons.ProjectNavigation.SizerArticle sizerArticle, SharedCommonInfraCommons.ProjectNavigation.SizerNetwork sizerNetwork)
    {
        var tstArticle = Graph.GetArticle(sizerArticle.ObjectId);
        var tstNetwork = Graph.GetNetwork(sizerNetwork.ObjectId);
        // Both lookups run before the check, so one message covers either missing object.
        if (tstArticle is null || tstNetwork is null) throw new InvalidOperationException("Article or Network not found.");

        tstArticle.ConnectTo(tstNetwork);
    }

    public SharedCommonInfraCommons.ProjectNavigation.SizerArticleContainer CreateArticleContainer(
        SharedCommonInfraCommons.ProjectNavigation.SizerDevice sizerDevice, string articleContainerType)
    {
        var tstDevice = GetTstDevice(sizerDevice.ObjectId);

        // A null from CreateContainer, for example an unsupported container type, becomes an
        // InvalidOperationException naming that type.
        var articleContainer = tstDevice.CreateContainer(articleContainerType);
        if (articleContainer is null) throw new InvalidOperationException($"Container could not be created: {articleContainerType}");

        return new SharedCommonInfraCommons.ProjectNavigation.SizerArticleContainer(articleContainer.Id);
    }

    public SharedCommonInfraCommons.ProjectNavigation.SizerLogicalConnection CreateLogicalConnection(
        SharedCommonInfraCommons.ProjectNavigation.SizerLogicalConnectable source, SharedCommonInfraCommons.ProjectNavigation.SizerLogicalConnectable target, Guid connectionTypeId)
    {
        // The source must resolve to a connectable object, while the target only needs read
        // access.
        var tstSource = GetTstObject<Cyravex.Plugin.ILogicalConnectable>(source);
        var tstTarget = GetTstObject<Cyravex.Plugin.IReadOnlyAccessor>(target);

        tstSource.LogicalConnectTo(tstTarget, connectionTypeId, Cyravex.Plugin.ConnectionType.SoftConnect);
        // The returned handle carries an empty string as its own id; the id of the connection made
        // in the graph is not captured.
        return new SharedCommonInfraCommons.ProjectNavigation.SizerLogicalConnection(string.Empty, source, target, connectionTypeId);
    }

    public void DeleteLogicalConnection(SharedCommonInfraCommons.ProjectNavigation.SizerObject source,
        SharedCommonInfraCommons.ProjectNavigation.SizerObject target, Guid connectionTypeId)
    {
        var tstSource = GetTstObject<Cyravex.Plugin.ILogicalConnectable>(source);
        // A null lookup result also counts as deleted, since the discard arm of IsDeleted matches
        // null, so the method returns without touching the graph.
        if (IsDeleted(tstSource))
            return;//early exit if source has been deleted
        // First throws if the source has no connection of this type whose target has the given id.
        var logicalConnection = tstSource.GetLogicalConnections(connectionTypeId).First(lc => lc.Target.Id == target.ObjectId);
        logicalConnection.Disconnect();
    }

    public void DeleteAllLogicalConnections(
        SharedCommonInfraCommons.ProjectNavigation.SizerObject source)
    {
        var tstSource = GetTstObject<Cyravex.Plugin.ILogicalConnectable>(source);
        if (IsDeleted(tstSource))
            return;//early exit if source has been deleted
        var logicalConnection = tstSource.GetLogicalConnections();
        // The connections are copied to an array before disconnecting, so Disconnect calls do not
        // run against the sequence being iterated.
        foreach (var connection in logicalConnection.ToArray())
        {
            connection.Disconnect();
        }
    }

    #endregion

    #region helper methods

    /// <summary>
    /// Chooses the graph lookup by the handle's runtime subtype; any other subtype throws. The cast
    /// through object lets a null lookup result pass through as null, while an object that does not
    /// implement T raises InvalidCastException.
    /// </summary>
    private T GetTstObject<T>(SharedCommonInfraCommons.ProjectNavigation.SizerObject sizerObject) where T : class
    {
        return sizerObject switch
        {
            SharedCommonInfraCommons.ProjectNavigation.SizerDevice sizerDevice => (T)(object)Graph.GetDevice(sizerDevice.ObjectId),
            SharedCommonInfraCommons.ProjectNavigation.SizerGroup sizerGroup => (T)(object)Graph.GetGroup(sizerGroup.ObjectId),
            SharedCommonInfraCommons.ProjectNavigation.SizerArticleContainer sizerArticleContainer => (T)(object)Graph.GetArticleContainer(sizerArticleContainer.ObjectId),
            SharedCommonInfraCommons.ProjectNavigation.SizerArticle sizerArticle => (T)(object)Graph.GetArticle(sizerArticle.ObjectId),
            _ => throw new InvalidOperationException($"Unsupported {nameof(SharedCommonInfraCommons.ProjectNavigation.SizerObject)} type: {sizerObject.GetType()}")
        };
    }

    /// <summary>
    /// An object counts as deleted when its upward link is null: a group's parent, a device's
    /// group, a container's device or an article's parent container. Any other type, and null,
    /// counts as deleted, and a group without a parent does too.
    /// </summary>
    private static bool IsDeleted(Cyravex.Plugin.ILogicalConnectable source)
    {
        return source switch
        {
            Cyravex.Plugin.IReadOnlyExtensibleGroup extensibleGroup => extensibleGroup.GetParent() is null,
            Cyravex.Plugin.IReadOnlyDevice device => device.GetGroup() is null,
            Cyravex.Plugin.IReadOnlyArticleContainer articleContainer => articleContainer.GetDevice() is null,
            Cyravex.Plugin.IReadOnlyArticle article => article.GetParentContainer() is null,
            _ => true,
        };
    }

    private SharedCommonInfraCommons.ProjectNavigation.SizerDevice CreateDeviceInternal(
        SharedCommonInfraCommons.ProjectNavigation.SizerGroup parentGroup, string deviceTypeId, string deviceName)
    {
        var tstParentGroup = GetTstGroup(parentGroup.ObjectId);
        var createdDevice = tstParentGroup.CreateDevice(deviceTypeId, deviceName);
        // A null from CreateDevice becomes an exception that names both the device name and its
        // type id.
        if (createdDevice is null) throw new InvalidOperationException($"Device could not be created: {deviceName} -- {deviceTypeId}");

        return new SharedCommonInfraCommons.ProjectNavigation.SizerDevice(createdDevice.Id);
    }

    private Cyravex.Plugin.IGroup GetTstGroup(string groupId)
    {
        var tstGroup = Graph.GetGroup(groupId);

        // Converts a missing group into an InvalidOperationException that names the id, for every
        // caller that needs a parent group.
        if (tstGroup is null) throw new InvalidOperationException($"Group with ID {groupId} not found.");

        return tstGroup;
    }

    private Cyravex.Plugin.IDevice GetTstDevice(string deviceId)
    {
        var tstDevice = Graph.GetDevice(deviceId);

        // Same rule for devices; CreateArticleContainer relies on it before creating a container.
        if (tstDevice is null) throw new InvalidOperationException($"Device with ID {deviceId} not found.");

        return tstDevice;
    }

    #endregion
}
