/*
 * Gives a writable view of a network on top of the read-only accessor. Through it callers rename
 * the network, edit its properties, connect and disconnect model objects, list connected objects
 * as writable accessors, and create logical connections. Each Connect and Disconnect overload
 * casts the accessor it receives to reach the underlying model object, then passes that object to
 * NetworkConnectionHelper along with this network and the graph services. Article accessors come
 * from one factory held by each instance, while devices and containers get a new accessor each
 * time they are listed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;

internal class NetworkAccessor : ReadOnlyNetworkAccessor, INetwork
{
    /// <summary>
    /// The factory is created once in the constructor from the same graph services and lives as
    /// long as this accessor.
    /// </summary>
    private readonly ArticleAccessorFactory _articleAccessorFactory;


    public NetworkAccessor(IGraphAccessorServices graphServices, Network network) : base(graphServices, network)
    {
        _articleAccessorFactory = new ArticleAccessorFactory(graphServices);
    }


    /// <summary>
    /// Renaming through the interface writes straight to the model network, with no extra checks.
    /// </summary>
    string INetwork.Name
    {
        get => Network.Name;
        set => Network.Name = value;
    }
    

    public void Connect(IReadOnlyDevice device, ConnectionType connectionType = ConnectionType.AllocationIfPossible)
    {
        Validate.NotNull(device);

        // Casting the accessor exposes the model device, which is what the helper works on.
        var deviceAccessor = (device as ReadOnlyDeviceAccessor)!;
        NetworkConnectionHelper.ConnectTo(deviceAccessor.Device, Network, GraphServices, connectionType);
    }

    public void Connect(IReadOnlyArticle article, ConnectionType connectionType = ConnectionType.AllocationIfPossible)
    {
        Validate.NotNull(article);

        var articleAccessor = (article as ReadOnlyArticleAccessor)!;
        NetworkConnectionHelper.ConnectTo(
            articleAccessor.Article, Network, GraphServices, connectionType);
    }

    public void Connect(IReadOnlyNetworkInterface networkInterface,
        ConnectionType connectionType = ConnectionType.AllocationIfPossible)
    {
        Validate.NotNull(networkInterface);

        var accessor = (networkInterface as ReadOnlyNetworkInterfaceAccessor)!;
        // The interface type is read and its value is thrown away before the connect call.
        _ = accessor.NetworkInterfaceType;

        // We don't need anything from the networkInterfaceType as the networkInterface already contains all we need
        NetworkConnectionHelper.ConnectTo(accessor.NetworkInterface, Network, GraphServices, connectionType);
    }

    public void Connect(IReadOnlyArticleContainer container,
        ConnectionType connectionType = ConnectionType.AllocationIfPossible)
    {
        Validate.NotNull(container);

        var containerAccessor = (container as ReadOnlyArticleContainerAccessor)!;
        NetworkConnectionHelper.ConnectTo(
            containerAccessor.Container, Network, GraphServices, connectionType);
    }

    public void Connect(IReadOnlyExtensibleGroup group,
        ConnectionType connectionType = ConnectionType.AllocationIfPossible)
    {
        Validate.NotNull(group);

        // For groups, the model object handed to the helper is the project behind the group
        // implementation.
        var projectImplementation = (group as IReadOnlyExtensibleGroupImplementation)!;
        NetworkConnectionHelper.ConnectTo(
            projectImplementation.Project, Network, GraphServices, connectionType);
    }

    public void Disconnect(IReadOnlyDevice device)
    {
        Validate.NotNull(device);

        var deviceAccessor = (device as ReadOnlyDeviceAccessor)!;
        NetworkConnectionHelper.DisconnectFrom(deviceAccessor.Device, Network, GraphServices);
    }

    public void Disconnect(IReadOnlyArticle article)
    {
        Validate.NotNull(article);

        var articleAccessor = (article as ReadOnlyArticleAccessor)!;
        NetworkConnectionHelper.DisconnectFrom(
            articleAccessor.Article, Network, GraphServices);
    }

    public void Disconnect(IReadOnlyExtensibleGroup group)
    {
        Validate.NotNull(group);

        var extensibleGroupAccessor = (group as IReadOnlyExtensibleGroupImplementation)!;
        NetworkConnectionHelper.DisconnectFrom(extensibleGroupAccessor.Project, Network, GraphServices);
    }

    public void Disconnect(IReadOnlyNetworkInterface networkInterface)
    {
        Validate.NotNull(networkInterface);

        var networkInterfaceAccessor = (networkInterface as ReadOnlyNetworkInterfaceAccessor)!;
        NetworkConnectionHelper.DisconnectFrom(
            networkInterfaceAccessor.NetworkInterface, Network, GraphServices);
    }

    public void Disconnect(IReadOnlyArticleContainer container)
    {
        Validate.NotNull(container);

        var containerAccessor = (container as ReadOnlyArticleContainerAccessor)!;
        NetworkConnectionHelper.DisconnectFrom(containerAccessor.Container, Network, GraphServices);
    }

    /// <summary>
    /// A new ArticleContainerAccessor is built for each connected container on every call.
    /// </summary>
    IEnumerable<IArticleContainer> INetwork.GetConnectedArticleContainers()
    {
        return GetConnectedObjects<ArticleContainer, IArticleContainer>(
            container => new ArticleContainerAccessor(GraphServices, container));
    }

    /// <summary>
    /// Articles are collected by two lookups: NetworkHelper's list of articles on the network, and
    /// the connected objects of type Article.
    /// </summary>
    IEnumerable<IArticle> INetwork.GetConnectedArticles()
    {
        // Article accessors are obtained through the ArticleAccessorFactory so that the same accessor instances
        // are returned for the same articles of this network
        var networkArticleAccessors = NetworkHelper.GetConnectedArticles(GraphServices.SolutionGraph, Network)
            .Select(x => _articleAccessorFactory.GetArticleAccessor(x));

        var referenceArticleAccessors = GetConnectedObjects<Article, IArticle>(
            x => (_articleAccessorFactory.GetArticleAccessor(x) as IArticle)!);

        // Distinct merges articles found by both lookups into one entry, because the factory gives
        // back the same accessor for the same article. The LINQ chain is deferred, so the lookups
        // and the factory calls run only when the result is enumerated.
        return networkArticleAccessors
            .Concat(referenceArticleAccessors)
            .Distinct();
    }

    /// <summary>
    /// Unlike articles, devices get a fresh DeviceAccessor on each call, so accessors from two
    /// calls are separate instances.
    /// </summary>
    IEnumerable<IDevice> INetwork.GetConnectedDevices()
    {
        return GetConnectedObjects<Device, DeviceAccessor>(dev =>
            new DeviceAccessor(GraphServices, dev));
    }

    /// <summary>
    /// Property edits go to the Properties object inherited from the read-only accessor.
    /// </summary>
    public void RemoveProperty(string key)
    {
        Properties.RemoveProperty(key);
    }

    public void SetProperty(string key, string value)
    {
        Properties.SetProperty(key, value);
    }

    public void SetName(string name)
    {
        Name = name;
    }

    /// <summary>
    /// This accessor is passed in as the source of the connection, and the helper does all of the
    /// work.
    /// </summary>
    public ILogicalConnection LogicalConnectTo(IReadOnlyAccessor target, Guid connectionTypeId, ConnectionType type)
    {
        return LogicalConnectionHelper.Connect(this, target, connectionTypeId, type, GraphServices);
    }
}
