/*
 * Read-only view of an ArticleContainer node. It lists the container's articles, the devices and
 * containers joined to it by Connection edges, its networks and order deltas, and its parent
 * Device or ExtensibleGroup. Each result is wrapped in a new read-only accessor, and equality and
 * hashing follow the wrapped container object.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Graph;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    internal class ReadOnlyArticleContainerAccessor : ReadOnlyAccessorBase, IReadOnlyArticleContainer
    {
        protected internal readonly ArticleContainer Container;
        protected readonly PropertyContainer Properties;

        public ReadOnlyArticleContainerAccessor(IGraphAccessorServices graphServices, ArticleContainer container) :
            base(graphServices, container)
        {
            Validate.NotNull(container, nameof(container));
            Container = container;
            Properties = new PropertyContainer(container);
        }


        /// <summary>
        /// Equality compares the wrapped containers and overrides the Id rule of the base class.
        /// </summary>
        protected bool Equals(ReadOnlyArticleContainerAccessor other)
        {
            return Equals(Container, other.Container);
        }

        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is ReadOnlyArticleContainerAccessor other && Equals(other);
        }

        public override int GetHashCode()
        {
            return Container.GetHashCode();
        }


        public IEnumerable<KeyValuePair<string, string>> GetAllProperties()
        {
            return Properties.GetAllProperties();
        }

        public string ContainerType => Container.ContainerType;

        public IEnumerable<IReadOnlyArticle> GetArticles()
        {
            return ArticleContainerHelper.GetArticles<Article>(GraphServices.SolutionGraph, Container)
                .Select(a => new ReadOnlyArticleAccessor(GraphServices, a));
        }

        public IEnumerable<IReadOnlyDevice> GetConnectedDevices()
        {
            // Only Device nodes reached by outgoing Connection edges count as connected devices;
            // incoming edges are ignored.
            return GetOutgoing<Device>(Container)
                .Select(device => new ReadOnlyDeviceAccessor(GraphServices, device));
        }

        public IEnumerable<IReadOnlyArticleContainer> GetConnectedArticleContainers()
        {
            // Both directions are joined with Concat, which does no de-duplication, so a container
            // linked in each direction appears once per edge.
            var incomingSources = GetIncoming<ArticleContainer>(Container);
            var outgoingTargets = GetOutgoing<ArticleContainer>(Container);

            return incomingSources.Concat(outgoingTargets)
                .Select(c => new ReadOnlyArticleContainerAccessor(GraphServices, c));
        }

        public IEnumerable<IReadOnlyNetwork> GetConnectedNetworks(bool directlyConnectedOnly = false)
        {
            return NetworkConnectionHelper.GetConnectedNetworks(Container, directlyConnectedOnly, GraphServices);
        }

        public IReadOnlyDevice? GetDevice()
        {
            // A parent of type Device is looked up; when the parent is of another type the result
            // is null.
            var device = GraphServices.SolutionGraph.GetParent<Device>(Container);
            if (device != null)
            {
                return new ReadOnlyDeviceAccessor(GraphServices, device);
            }

            return null;
        }

        public IReadOnlyExtensibleGroup? GetGroup()
        {
            // Same lookup as GetDevice but for an ExtensibleGroup parent.
            var extensibleGroup = GraphServices.SolutionGraph.GetParent<ExtensibleGroup>(Container);
            if (extensibleGroup != null)
            {
                return new ReadOnlyExtensibleGroupAccessor(GraphServices, extensibleGroup);
            }

            return null;
        }

        public IEnumerable<IReadOnlyOrderDelta> GetOrderDeltas()
        {
            // Follows outgoing edges with PartOfDirect aggregation; unlike the other accessors
            // here, ReadOnlyOrderDeltaAccessor is built without the graph services.
            return GraphServices.SolutionGraph
                .GetNodesFromOutgoingEdges<OrderDelta>(Container, AggregationType.PartOfDirect)
                .Select(orderDelta => new ReadOnlyOrderDeltaAccessor(orderDelta));
        }

        public string? GetProperty(string key)
        {
            return Properties.GetProperty(key);
        }
    }
}
