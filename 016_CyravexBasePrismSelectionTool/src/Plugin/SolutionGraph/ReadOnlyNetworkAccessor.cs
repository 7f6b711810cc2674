/*
 * Read-only view of a network node in the solution graph that hands out accessors for the objects
 * attached to it. Most connection queries go through GetConnectedObjects, which follows the
 * network's incoming edges. Properties are read through a PropertyContainer built over the same
 * network. Two accessors are equal when they wrap equal networks, and the hash code follows the
 * network so the two rules stay consistent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Plugin;
using Validate = Cyravex.Plugin.Validate;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    class ReadOnlyNetworkAccessor : ReadOnlyAccessorBase, IReadOnlyNetwork
    {
        protected internal readonly Network Network;
        protected readonly PropertyContainer Properties;

        public ReadOnlyNetworkAccessor(IGraphAccessorServices graphServices, Cyravex.Business.SelectionTool.Model.Network.Network network)
            : base(graphServices, network)
        {
            Validate.NotNull(network, "network");
            Validate.NotNull(graphServices, "graphServices");
            Network = network;
            Properties = new PropertyContainer(network);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            ReadOnlyNetworkAccessor another = obj as ReadOnlyNetworkAccessor;
            return another != null &&
                   ( Equals(Network, another.Network));
        }

        /// <summary>
        /// Follows only incoming edges that are IdentifiableAssociation, takes each edge's Source,
        /// keeps sources of type TObject and wraps each with factory. Example: if a Device and an
        /// Article both point at this network, GetConnectedDevices returns one accessor, for the
        /// Device. The query is lazy and reads the graph only on enumeration.
        /// </summary>
        protected IEnumerable<TAccessor> GetConnectedObjects<TObject, TAccessor>(Func<TObject, TAccessor> factory)
            where TObject : Identifiable
            where TAccessor : IReadOnlyAccessor
        {
            return GraphServices.SolutionGraph.GetIncomingEdges(Network).OfType<IdentifiableAssociation>().Select(con => con.Source).OfType<TObject>().Select(factory);
        }

        public override int GetHashCode()
        {
            return Network.GetHashCode();
        }

        public IEnumerable<KeyValuePair<string, string>> GetAllProperties()
        {
            return Properties.GetAllProperties();
        }

        public NetworkType Type
        {
            // The stored type id is mapped through NetworkType.FromId on every read.
            get { return NetworkType.FromId(Network.NetworkType); }
        }

        public IEnumerable<IReadOnlyArticleContainer> GetConnectedArticleContainers()
        {
            return GetConnectedObjects(
                (ArticleContainer container) => new ReadOnlyArticleContainerAccessor(GraphServices, container));
        }

        /// <summary>
        /// Collects articles from two sources: those NetworkHelper finds, and those pointing
        /// directly at the network through incoming edges.
        /// </summary>
        public IEnumerable<IReadOnlyArticle> GetConnectedArticles()
        {
            var results = new List<IReadOnlyArticle>();

            var articles = NetworkHelper.GetConnectedArticles(GraphServices.SolutionGraph, Network);

            results.AddRange(articles.Select(art => new ReadOnlyArticleAccessor(GraphServices, art)));

            results.AddRange(GetConnectedObjects((Article art) => new ReadOnlyArticleAccessor(GraphServices, art)));

            // An article reached both ways appears once only if ReadOnlyArticleAccessor's equality
            // treats the two wrappers as equal.
            return results.Distinct();
        }

        public IEnumerable<IReadOnlyDevice> GetConnectedDevices()
        {
            return GetConnectedObjects((Device dev) => new ReadOnlyDeviceAccessor(GraphServices, dev));
        }

        public IEnumerable<IReadOnlyExtensibleGroup> GetConnectedExtensibleGroups()
        {
            return GetConnectedObjects((ExtensibleGroup group) => new ReadOnlyExtensibleGroupAccessor(GraphServices, group));
        }

        public IEnumerable<IReadOnlyNetworkInterface> GetConnectedNetworkInterfaces()
        {
            return GetConnectedObjects((NetworkInterface ni) => new ReadOnlyNetworkInterfaceAccessor(GraphServices, ni));
        }

        public string GetProperty(string key)
        {
            return Properties.GetProperty(key);
        }
    }
}
