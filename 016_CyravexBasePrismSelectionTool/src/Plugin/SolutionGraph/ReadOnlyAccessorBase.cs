/*
 * Base for read-only graph accessors: holds the wrapped GraphElement and the graph services, and
 * defines identity by the element Id taken at construction. Name reads and writes go straight to
 * the element. It also offers helpers that follow Connection edges across the full hierarchy and
 * yield neighbouring nodes of a requested type.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    internal abstract class ReadOnlyAccessorBase : IReadOnlyAccessor
    {
        private readonly GraphElement _element;
        protected readonly IGraphAccessorServices GraphServices;


        protected ReadOnlyAccessorBase(IGraphAccessorServices graphServices, GraphElement element)
        {
            // Only graphServices is checked here; element is dereferenced on the next lines for
            // its Id.
            Validate.NotNull(graphServices, nameof(graphServices));
            GraphServices = graphServices;
            _element = element;
            Id = element.Id;
        }


        public string Name
        {
            get => _element.Name;
            set => _element.Name = value;
        }

        /// <summary>
        /// Two accessors are equal when their Ids match by ordinal string comparison, even if they
        /// wrap different element objects; two null Ids also count as equal.
        /// </summary>
        protected bool Equals(ReadOnlyAccessorBase other)
        {
            return string.Equals(Id, other.Id);
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is ReadOnlyAccessorBase other && Equals(other);
        }

        public override int GetHashCode()
        {
            // A null Id gives 0, which fits Equals treating two null Ids as equal.
            if (Id is null)
            {
                return 0;
            }

            return Id.GetHashCode();
        }

        public IEnumerable<ILogicalConnection> GetLogicalConnections(Guid connectionTypeId)
        {
            return LogicalConnectionHelper.GetConnections(this, connectionTypeId, GraphServices);
        }

        public IEnumerable<ILogicalConnection> GetLogicalConnections()
        {
            return LogicalConnectionHelper.GetConnections(this, GraphServices);
        }


        /// <summary>
        /// Follows incoming edges across the full hierarchy, keeps only Connection edges, and
        /// returns their sources that are TSource; other edges and nodes are dropped silently. The
        /// query is lazy.
        /// </summary>
        protected IEnumerable<TSource> GetIncoming<TSource>(Graph.INode node)
        {
            return GraphServices.SolutionGraph.GetIncomingEdges(node, AggregationType.FullHierarchy)
                .OfType<Connection>()
                .Select(c => c.Source)
                .OfType<TSource>();
        }

        /// <summary>
        /// Mirror of GetIncoming for outgoing edges, returning the Target of each Connection.
        /// </summary>
        protected IEnumerable<TTarget> GetOutgoing<TTarget>(Graph.INode node)
        {
            return GraphServices.SolutionGraph.GetOutgoingEdges(node, AggregationType.FullHierarchy)
                .OfType<Connection>()
                .Select(c => c.Target)
                .OfType<TTarget>();
        }


        public string Id { get; }

        public string GetName()
        {
            return Name;
        }
    }
}
