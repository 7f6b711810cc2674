/*
 * Gives write access to an accessory node in the solution graph. Read-only members come from the
 * inherited ReadOnlyAccessoryAccessor. Every writable IAccessory and IArticle member is forwarded
 * to an ArticleAccessor that the constructor builds over the same accessory with the same graph
 * services. As a result, accessories and plain articles share one set of validation and
 * graph-mutation code. The members are mostly explicit interface implementations, so callers reach
 * them only through the interfaces.
 */
namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;

using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Plugin;

/// <summary>SolutionGraph accessor for <see cref="IAccessory"/>.</summary>
internal class AccessoryAccessor : ReadOnlyAccessoryAccessor, IAccessory
{
    /// <summary>Article accessor.</summary>
    /// <remarks>
    /// As the accessor interface of <see cref="IAccessory"/> (and therefor <see cref="IReadOnlyAccessory"/>) has
    /// only few specific data (not generic accessors as <see cref="ILogicalConnectable.LogicalConnectTo" /> or
    /// <see cref="INetworkConnectable.ConnectTo(IReadOnlyNetwork, ConnectionType)" /> contain), it is mostly
    /// implemented using this article accessor.
    /// </remarks>
    private readonly IArticle _articleAccessor;

    /// <summary>Initializes a new instance of the <see cref="AccessoryAccessor"/> class.</summary>
    /// <param name="graphServices">SolutionGraph, environment and shared data.</param>
    /// <param name="accessory">Accessory to provide access to.</param>
    public AccessoryAccessor(IGraphAccessorServices graphServices, Accessory accessory)
        : base(graphServices, accessory) => this._articleAccessor = new ArticleAccessor(graphServices, accessory);

    #region IAccessory Contractors

    /// <inheritdoc />
    void INetworkConnectable.ConnectTo(IReadOnlyNetwork network, ConnectionType connectionType) =>
        this._articleAccessor.ConnectTo(network, connectionType);

    /// <inheritdoc />
    INetwork INetworkConnectable.CreateNetworkAndConnect(string name, NetworkType type, ConnectionType connectionType) =>
        this._articleAccessor.CreateNetworkAndConnect(name, type, connectionType);

    /// <inheritdoc />
    void INetworkConnectable.DisconnectFrom(IReadOnlyNetwork network) => this._articleAccessor.DisconnectFrom(network);

    /// <inheritdoc />
    IEnumerable<INetwork> INetworkConnectable.GetConnectedNetworks(bool directlyConnectedOnly) =>
        this._articleAccessor.GetConnectedNetworks(directlyConnectedOnly);

    /// <inheritdoc />
    void IPropertyContainer.RemoveProperty(string key) => this._articleAccessor.RemoveProperty(key);

    /// <inheritdoc />
    void IPropertyContainer.SetProperty(string key, string value) => this._articleAccessor.SetProperty(key, value);

    /// <inheritdoc />
    ILogicalConnection ILogicalConnectable.LogicalConnectTo(
        IReadOnlyAccessor target, Guid connectionTypeId, ConnectionType type) =>
        this._articleAccessor.LogicalConnectTo(target, connectionTypeId, type);

    /// <inheritdoc />
    void IAccessor.SetName(string name) => this._articleAccessor.SetName(name);

    #endregion IAccessory Contractors

    #region IArticle Contractors

    /// <inheritdoc />
    int IReadOnlyArticle.Count => this.Count;

    /// <inheritdoc />
    IReadOnlyDictionary<string, string> IArticle.ExtensionTexts
    {
        // Reads the texts through the article accessor, which returns the inherited read-only view
        // of the same accessory, so both interfaces report the same dictionary.
        get => this._articleAccessor.ExtensionTexts;

        // Writes also pass through the article accessor, which rejects null and copies each
        // key/value pair into a new dictionary before storing it on the accessory, so later
        // changes to the caller's dictionary are not seen here.
        set => this._articleAccessor.ExtensionTexts = value;
    }

    /// <inheritdoc />
    int IArticle.Count
    {
        // The writable count is the accessory's proposed order quantity, read directly from the
        // underlying model by the article accessor.
        get => this._articleAccessor.Count;
        // The article accessor validates the value before storing it: setting 3 stores 3, while
        // setting -1 fails the not-negative check and leaves the quantity unchanged.
        set => this._articleAccessor.Count = value;
    }

    /// <inheritdoc />
    string IArticle.Mlfb
    {
        // The getter returns the accessory model's own MLFB string, with no copy or transformation
        // on the way.
        get => this._articleAccessor.Mlfb;
        // A null or empty value makes the article accessor throw an ArgumentException before
        // anything is assigned, so the accessory keeps its previous MLFB.
        set => this._articleAccessor.Mlfb = value;
    }

    /// <inheritdoc />
    string IReadOnlyArticle.Mlfb => this.Mlfb;

    /// <inheritdoc />
    IArticleContainer IArticle.CreateContainer(string containerType) =>
        this._articleAccessor.CreateContainer(containerType);

    /// <inheritdoc />
    public IAccessory CreateAccessory(string mlfb, bool isForeignArticle = false) =>
        this._articleAccessor.CreateAccessory(mlfb, isForeignArticle);

    /// <inheritdoc />
    public void RemoveAccessory(IReadOnlyAccessory accessory) => this._articleAccessor.RemoveAccessory(accessory);

    /// <inheritdoc />
    INetworkInterface IArticle.CreateNetworkInterface(NetworkInterfaceDefinition definition) =>
        this._articleAccessor.CreateNetworkInterface(definition);

    /// <inheritdoc />
    IEnumerable<IArticleContainer> IArticle.GetContainers() => this._articleAccessor.GetContainers();

    /// <inheritdoc />
    IDevice IArticle.GetDevice() => this._articleAccessor.GetDevice();

    /// <inheritdoc />
    IEnumerable<INetworkInterface> IArticle.GetNetworkInterfaces() => this._articleAccessor.GetNetworkInterfaces();

    /// <inheritdoc />
    void IArticle.Remove(params IReadOnlyArticleContainer[] containers) => this._articleAccessor.Remove(containers);

    /// <inheritdoc />
    void IArticle.RemoveNetworkInterface(IReadOnlyNetworkInterface networkInterface) =>
        this._articleAccessor.RemoveNetworkInterface(networkInterface);

    #endregion IArticle Contractors
}
