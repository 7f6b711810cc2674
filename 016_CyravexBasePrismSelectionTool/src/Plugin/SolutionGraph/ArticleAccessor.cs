/*
 * Turns calls on the IArticle plugin interface into changes to an Article node and the solution
 * graph held by the graph services. Reads come from the inherited ReadOnlyArticleAccessor. Each
 * mutating member first validates its arguments, then changes either the article model or the
 * graph. Network connect and disconnect calls go to NetworkConnectionHelper, and logical
 * connections go to LogicalConnectionHelper. Any new node (container, accessory, network
 * interface) is added to the graph before it is wrapped in a fresh accessor and returned.
 */
namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;

using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Plugin;
using INetworkInterface = Cyravex.Plugin.INetworkInterface;

/// <summary>SolutionGraph accessor for <see cref="IArticle"/>.</summary>
internal class ArticleAccessor : ReadOnlyArticleAccessor, IArticle
{
    /// <summary>Factory for additional accessors.</summary>
    private readonly ArticleAccessorFactory _articleAccessorFactory;

    /// <summary>Initializes a new instance of the <see cref="ArticleAccessor"/> class.</summary>
    /// <param name="graphServices">SolutionGraph, environment and shared data.</param>
    /// <param name="article">Article to provide access to.</param>
    public ArticleAccessor(IGraphAccessorServices graphServices, Article article)
        : base(graphServices, article) =>
            this._articleAccessorFactory = new(graphServices);

    #region IArticle Members

    /// <inheritdoc />
    public new int Count
    {
        // The article's count is stored as its proposed order quantity, so the two values are one
        // and the same.
        get => this.Article.ProposedOrderQuantity;

        set
        {
            // Negative quantities are rejected before assignment; zero is accepted.
            Validate.NotNegative(value, nameof(this.Count));
            this.Article.ProposedOrderQuantity = value;
        }
    }

    /// <inheritdoc />
    public new string Mlfb
    {
        get => this.Article.Mlfb;

        set
        {
            // Both null and empty strings are refused, so an article can never be given a blank
            // MLFB through this setter.
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException("Invalid MLFB", nameof(value));
            }

            this.Article.Mlfb = value;
        }
    }

    /// <inheritdoc />
    public void ConnectTo(IReadOnlyNetwork network, ConnectionType connectionType = default) =>
        NetworkConnectionHelper.ConnectTo(this.Article, network, this.GraphServices, connectionType);

    /// <inheritdoc />
    public IArticleContainer CreateContainer(string containerType)
    {
        if (string.IsNullOrEmpty(containerType))
        {
            throw new ArgumentException(nameof(containerType));
        }

        // The container is created on the article inside the solution graph, so it is a graph node
        // before it is wrapped.
        var container = this.Article.CreateArticleContainer(this.GraphServices.SolutionGraph, containerType);
        return new ArticleContainerAccessor(this.GraphServices, container);
    }

    /// <inheritdoc />
    public IAccessory CreateAccessory(string mlfb, bool isForeignArticle)
    {
        if (string.IsNullOrEmpty(mlfb))
        {
            throw new ArgumentException("Invalid MLFB", nameof(mlfb));
        }

        // The new accessory copies the parent article's IsOrder flag, so an accessory added to an
        // ordered article is also marked as an order.
        var accessory = new Accessory(mlfb) { IsOrder = this.Article.IsOrder, };

        // The foreign-article marker is only set when requested; otherwise the property is not
        // written at all.
        if (isForeignArticle)
        {
            accessory.SetProperty("IsForeignArticle", true);
        }

        // The accessory is attached under this article in the graph first, and only then are its
        // network interfaces and ports derived from the product service data.
        this.Article.Add(accessory, this.GraphServices.SolutionGraph);
        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(accessory, this.GraphServices.SolutionGraph, this.GraphServices.ProductService);
        // The returned accessor comes from the factory, keyed on the concrete accessory, and is
        // then viewed through IAccessory.
        return this._articleAccessorFactory.GetArticleAccessor(accessory) as IAccessory;
    }

    /// <inheritdoc />
    public void RemoveAccessory(IReadOnlyAccessory accessory)
    {
        // Only the Id of the passed accessory is used; the real graph node is looked up by that Id
        // and removed.
        var identifiableAccessory = this.GraphServices.SolutionGraph.GetIdentifiable<Accessory>(accessory.Id);
        this.GraphServices.SolutionGraph.Remove(identifiableAccessory);
    }

    /// <inheritdoc />
    public INetwork CreateNetworkAndConnect(string name, NetworkType type, ConnectionType connectionType)
    {
        _ = this.Article.GetNetworkInterfacesDirect(this.GraphServices.SolutionGraph).Any(ni => new ReadOnlyNetworkInterfaceAccessor(this.GraphServices, ni).NetworkInterfaceType.IsCompatible(type));
        // Both creating the network and connecting this article to it are left to the helper, with
        // the requested connection type.
        return NetworkConnectionHelper.CreateNetworkAndConnect(this.Article, name, type, this.GraphServices, connectionType);
    }

    /// <inheritdoc />
    INetworkInterface IArticle.CreateNetworkInterface(NetworkInterfaceDefinition definition)
    {
        // Checks run in order: the definition, then its name, then its interface type, then its
        // port definitions; the first missing value throws.
        Validate.NotNull(definition, nameof(definition));
        var name = definition.Name;

        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentException(nameof(name));
        }

        var interfaceType = definition.NetworkInterfaceType;
        Validate.NotNull(interfaceType, nameof(interfaceType));

        var plD = definition.PortDefinitions;

        ArgumentNullException.ThrowIfNull(plD, "portDefinitions");

        var ifD = definition.Position;
        // The interface is built from the name, the interface type's Id and the definition's
        // position.
        var networkInterface = SolutionFactory.CreateNetworkInterface(name, interfaceType.Id, ifD);

        // One port is created per port definition, so a definition with two port definitions
        // yields two ports, all bound to the new interface.
        var ports = plD.Select(portDefinition => NetworkDefinitionsFactory.CreatePort(networkInterface, portDefinition)).ToList();

        // The interface is attached to the article in the graph before its ports are registered
        // through NetworkHelper.
        this.Article.Add(networkInterface, this.GraphServices.SolutionGraph);
        NetworkHelper.AddPorts(this.GraphServices.SolutionGraph, networkInterface, ports);

        // Every interface created here gets the slave running mode for its network type.
        networkInterface.RunningMode = RunningModes.GetSlave(networkInterface.NetworkType);

        // Hack ids do not match Dc24Volt types so they need to be special-cased
        if (interfaceType.Id == "Dc24Volt")
        {
            // For the Dc24Volt id the interface also gets an explicit Dc24VoltInterfaceType
            // property value.
            networkInterface.SetProperty("Dc24VoltInterfaceType", "Dc24Volt1L");
        }

        return new NetworkInterfaceAccessor(this.GraphServices, networkInterface);
    }

    /// <inheritdoc />
    public void DisconnectFrom(IReadOnlyNetwork network)
    {
        NetworkConnectionHelper.DisconnectFrom(this.Article, network, this.GraphServices);
    }

    /// <inheritdoc />
    IEnumerable<INetwork> INetworkConnectable.GetConnectedNetworks(bool directlyConnectedOnly)
    {
        return NetworkConnectionHelper.GetConnectedNetworks(this.Article, directlyConnectedOnly, this.GraphServices);
    }

    /// <inheritdoc />
    IReadOnlyDictionary<string, string> IArticle.ExtensionTexts
    {
        get => ((IReadOnlyArticle)this).ExtensionTexts;

        set
        {
            // A null dictionary is rejected; an empty one is stored as an empty ERow dictionary.
            Validate.NotNull(value, nameof(value));
            // The string pairs are copied one by one into a scalar-typed dictionary, which is then
            // stored as the article's ERow property.
            var dict = new ScalarTypeDictionary<string, object>();

            foreach (var kp in value)
            {
                dict.Add(kp.Key, kp.Value);
            }

            this.Article.SetProperty("ERow", dict, false);
        }
    }

    /// <inheritdoc />
    IEnumerable<IArticleContainer> IArticle.GetContainers() =>
        this.GraphServices.SolutionGraph.GetDirectChildren<ArticleContainer>(this.Article).Select(c => new ArticleContainerAccessor(this.GraphServices, c));

    /// <inheritdoc />
    IDevice IArticle.GetDevice()
    {
        var device = this.Article.GetDevice(this.GraphServices.SolutionGraph);
        // Returns null when the article has no device in the graph, instead of wrapping a missing
        // value.
        return device != null ? new DeviceAccessor(this.GraphServices, device) : null;
    }

    /// <inheritdoc />
    IEnumerable<INetworkInterface> IArticle.GetNetworkInterfaces() =>
        this.Article.GetNetworkInterfacesDirect(this.GraphServices.SolutionGraph).Select(i => new NetworkInterfaceAccessor(this.GraphServices, i));

    /// <inheritdoc />
    public void Remove(params IReadOnlyArticleContainer[] containers)
    {
        // A single null entry rejects the whole call before anything is removed from the graph.
        if (containers.Any(a => a == null))
        {
            throw new ArgumentNullException(nameof(containers));
        }

        // Each container is expected to be a ReadOnlyArticleContainerAccessor, and its underlying
        // graph container is what gets removed.
        this.GraphServices.SolutionGraph.Remove(containers.Cast<ReadOnlyArticleContainerAccessor>().Select(a => a.Container));
    }

    /// <inheritdoc />
    void IArticle.RemoveNetworkInterface(IReadOnlyNetworkInterface networkInterface)
    {
        Validate.NotNull(networkInterface, nameof(networkInterface));

        // Interfaces that are not backed by ReadOnlyNetworkInterfaceAccessor are ignored, and
        // nothing is removed.
        if (networkInterface is not ReadOnlyNetworkInterfaceAccessor nia)
        {
            return;
        }

        this.GraphServices.SolutionGraph.Remove(nia.NetworkInterface);
    }

    /// <inheritdoc />
    public void RemoveProperty(string key) => this.Properties.RemoveProperty(key);

    /// <inheritdoc />
    public void SetProperty(string key, string value) => this.Properties.SetProperty(key, value);

    /// <inheritdoc />
    public void SetName(string name) => this.Name = name;

    /// <inheritdoc />
    public ILogicalConnection LogicalConnectTo(IReadOnlyAccessor target, Guid connectionTypeId, ConnectionType type) =>
        LogicalConnectionHelper.Connect(this, target, connectionTypeId, type, this.GraphServices);

    #endregion

    #region IArticle Slot Members

    /// <inheritdoc />
    ISlot IArticle.GetSlot()
    {
        var slot = this.GraphServices.SolutionGraph.GetSlot(this.Article);
        // When the graph holds no slot for this article the result is null; otherwise the slot is
        // wrapped in a new accessor.
        return slot is null ? null : new SlotAccessor(this.GraphServices, slot);
    }

    #endregion
}
