/*
 * Gives a rack the read-only rack view inherited from ReadOnlyRackAccessor plus the writable
 * IArticle operations. Nearly every writable member, and most article members, forward to an
 * ArticleAccessor built over the same Rack node, so rack edits go through the article
 * implementation. Most members are explicit interface implementations, so the code that runs
 * depends on the interface type the caller holds.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    internal class RackAccessor : ReadOnlyRackAccessor, IRack
    {
        /// <summary>
        /// Built in the constructor from the same services and Rack node; it is the target of every
        /// forwarding member below.
        /// </summary>
        private readonly IArticle _articleAccessor;

        public RackAccessor(IGraphAccessorServices graphServices, Rack rack) : base(graphServices, rack)
        {
            _articleAccessor = new ArticleAccessor(graphServices, rack);
        }

        /// <summary>
        /// Network connect, disconnect and query calls all forward to the article accessor
        /// unchanged.
        /// </summary>
        void INetworkConnectable.ConnectTo(IReadOnlyNetwork network, ConnectionType connectionType)
        {
            _articleAccessor.ConnectTo(network, connectionType);
        }

        INetwork INetworkConnectable.CreateNetworkAndConnect(string name, NetworkType type,
            ConnectionType connectionType)
        {
            return _articleAccessor.CreateNetworkAndConnect(name, type, connectionType);
        }

        void INetworkConnectable.DisconnectFrom(IReadOnlyNetwork network)
        {
            _articleAccessor.DisconnectFrom(network);
        }

        IEnumerable<INetwork> INetworkConnectable.GetConnectedNetworks(bool directlyConnectedOnly)
        {
            return _articleAccessor.GetConnectedNetworks(directlyConnectedOnly);
        }

        /// <summary>
        /// Property writes go through the article accessor; property reads are served by the
        /// inherited read-only base.
        /// </summary>
        void IPropertyContainer.RemoveProperty(string key)
        {
            _articleAccessor.RemoveProperty(key);
        }

        void IPropertyContainer.SetProperty(string key, string value)
        {
            _articleAccessor.SetProperty(key, value);
        }

        ILogicalConnection ILogicalConnectable.LogicalConnectTo(IReadOnlyAccessor target, Guid connectionTypeId,
            ConnectionType type)
        {
            return _articleAccessor.LogicalConnectTo(target, connectionTypeId, type);
        }

        /// <summary>
        /// Renaming through IAccessor also goes to the article accessor, not the inherited Name
        /// setter.
        /// </summary>
        void IAccessor.SetName(string name)
        {
            _articleAccessor.SetName(name);
        }

        /// <summary>
        /// Read through IReadOnlyArticle, Count comes from the inherited rack accessor; read
        /// through IArticle it comes from the article accessor.
        /// </summary>
        int IReadOnlyArticle.Count => base.Count;

        IReadOnlyDictionary<string, string> IArticle.ExtensionTexts
        {
            get => _articleAccessor.ExtensionTexts;
            // Setter writes through to the article accessor, which owns changes to the extension
            // texts.
            set => _articleAccessor!.ExtensionTexts = value;
        }

        int IArticle.Count
        {
            get => _articleAccessor.Count;
            set => _articleAccessor!.Count = value;
        }

        /// <summary>
        /// Like Count, IArticle.Mlfb uses the article accessor while IReadOnlyArticle.Mlfb below
        /// uses the base class.
        /// </summary>
        string IArticle.Mlfb
        {
            get => _articleAccessor.Mlfb;
            set => _articleAccessor!.Mlfb = value;
        }

        string IReadOnlyArticle.Mlfb => base.Mlfb;

        IArticleContainer IArticle.CreateContainer(string containerType)
        {
            return _articleAccessor.CreateContainer(containerType);
        }

        /// <summary>
        /// CreateAccessory and RemoveAccessory are public rather than explicit, so they can be
        /// called on a RackAccessor reference directly.
        /// </summary>
        public IAccessory CreateAccessory(string mlfb, bool isForeignArticle = false)
        {
            return _articleAccessor.CreateAccessory(mlfb, isForeignArticle);
        }

        public void RemoveAccessory(IReadOnlyAccessory accessory)
        {
            _articleAccessor.RemoveAccessory(accessory);
        }

        INetworkInterface IArticle.CreateNetworkInterface(NetworkInterfaceDefinition definition)
        {
            return _articleAccessor.CreateNetworkInterface(definition);
        }

        IEnumerable<IArticleContainer> IArticle.GetContainers()
        {
            return _articleAccessor.GetContainers();
        }

        IDevice IArticle.GetDevice()
        {
            return _articleAccessor.GetDevice();
        }

        IEnumerable<INetworkInterface> IArticle.GetNetworkInterfaces()
        {
            return _articleAccessor.GetNetworkInterfaces();
        }

        /// <summary>
        /// The params array is handed on as is, so an empty call passes an empty array.
        /// </summary>
        void IArticle.Remove(params IReadOnlyArticleContainer[] containers)
        {
            _articleAccessor.Remove(containers);
        }

        void IArticle.RemoveNetworkInterface(IReadOnlyNetworkInterface networkInterface)
        {
            _articleAccessor.RemoveNetworkInterface(networkInterface);
        }
    }
}
