/*
 * Collects the devices, articles and containers that were connected to or disconnected from one
 * network in a single change. Code in this assembly fills it through the Connect and Disconnect
 * overloads, and consumers read the six read-only lists.
 */
using System.Collections.Generic;

namespace Cyravex.Plugin
{
    [PublicAPI]
    public class NetworkChange
    {
        /// <summary>
        /// Each list grows in call order with no duplicate check, so an item passed twice appears
        /// twice.
        /// </summary>
        private readonly List<IReadOnlyArticleContainer> _connectedArticleContainers = new();
        private readonly List<IReadOnlyArticle> _connectedArticles = new();
        private readonly List<IReadOnlyDevice> _connectedDevices = new();
        private readonly List<IReadOnlyArticleContainer> _disconnectedArticleContainers = new();
        private readonly List<IReadOnlyArticle> _disconnectedArticles = new();
        private readonly List<IReadOnlyDevice> _disconnectedDevices = new();

        internal NetworkChange(IReadOnlyNetwork network)
        {
            Network = network;
        }

        /// <summary>
        /// These properties return the backing lists themselves as read-only views, so anyone who
        /// already holds one sees items added later through Connect or Disconnect.
        /// </summary>
        public IReadOnlyList<IReadOnlyArticleContainer> ConnectedArticleContainers => _connectedArticleContainers;

        public IReadOnlyList<IReadOnlyArticle> ConnectedArticles => _connectedArticles;

        public IReadOnlyList<IReadOnlyDevice> ConnectedDevices => _connectedDevices;

        public IReadOnlyList<IReadOnlyArticleContainer> DisconnectedArticleContainers => _disconnectedArticleContainers;

        public IReadOnlyList<IReadOnlyArticle> DisconnectedArticles => _disconnectedArticles;

        public IReadOnlyList<IReadOnlyDevice> DisconnectedDevices => _disconnectedDevices;

        public IReadOnlyNetwork Network { get; }

        /// <summary>
        /// The overload is chosen by the argument's compile-time type, and that type decides which
        /// list receives the item.
        /// </summary>
        internal void Connect(IReadOnlyDevice device)
        {
            _connectedDevices.Add(device);
        }

        internal void Connect(IReadOnlyArticle article)
        {
            _connectedArticles.Add(article);
        }

        internal void Connect(IReadOnlyArticleContainer container)
        {
            _connectedArticleContainers.Add(container);
        }

        internal void Disconnect(IReadOnlyDevice device)
        {
            _disconnectedDevices.Add(device);
        }

        internal void Disconnect(IReadOnlyArticle article)
        {
            _disconnectedArticles.Add(article);
        }

        internal void Disconnect(IReadOnlyArticleContainer container)
        {
            _disconnectedArticleContainers.Add(container);
        }
    }
}
