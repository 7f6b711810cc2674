/*
 * Exposes a solution graph to plugins as read-only. Each lookup by id fetches the typed
 * identifiable from the graph and wraps it in a new read-only accessor, returning null when the id
 * matches nothing of that type. Each collection method lazily wraps every identifiable of one
 * type. Projects and the solution itself are both surfaced as groups through GroupAccessorFactory.
 * Two graph accessors are equal when their graphs are equal.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Model = Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
	internal class ReadOnlyGraphAccessor : IReadOnlyGraph, IReadOnlyGraphImplementation
	{
		private readonly ISolutionGraph _graph;
		/// <summary>
		/// Shared by GetArticles so graph-level articles go through the same factory that device
		/// accessors use for their articles.
		/// </summary>
		private readonly ArticleAccessorFactory _articleAccessorFactory;
		/// <summary>
		/// Passed into every accessor this class creates.
		/// </summary>
		protected readonly IGraphAccessorServices GraphServices;

		public ReadOnlyGraphAccessor(IGraphAccessorServices graphServices, ISolutionGraph graph)
		{
			Validate.NotNull(graphServices, nameof(graphServices));
			Validate.NotNull(graph, nameof(graph));

			GraphServices = graphServices;
			_graph = graph;
			_articleAccessorFactory = new ArticleAccessorFactory(graphServices);
		}

		/// <summary>
		/// Receives a non-null other only through the object overload, which checks the type first.
		/// </summary>
		protected bool Equals(ReadOnlyGraphAccessor other)
		{
			return Equals(Graph, other.Graph);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			if (this == obj)
				return true;

			if (obj is not ReadOnlyGraphAccessor accessor)
				return false;

			return Equals(accessor);
		}

		public override int GetHashCode()
		{
			// Hashes the graph, consistent with equality on Graph.
			return Graph.GetHashCode();
		}

		public IReadOnlyArticle GetArticle(string id)
		{
			var article = Graph.GetIdentifiable<Model.Article>(id);
			return null == article ? null : new ReadOnlyArticleAccessor(GraphServices, article);
		}

		public IReadOnlyArticleContainer GetArticleContainer(string id)
		{
			var article = Graph.GetIdentifiable<ArticleContainer>(id);
			return null == article ? null : new ReadOnlyArticleContainerAccessor(GraphServices, article);
		}

		public IEnumerable<IReadOnlyArticleContainer> GetArticleContainers()
		{
			return Graph.GetIdentifiables<ArticleContainer>().Select(ac => new ReadOnlyArticleContainerAccessor(GraphServices, ac));
		}

		public IEnumerable<IReadOnlyArticle> GetArticles()
		{
			// Unlike GetArticle, which constructs ReadOnlyArticleAccessor directly, this maps each
			// article through the factory.
			return Graph.GetIdentifiables<Model.Article>().Select(_articleAccessorFactory.GetReadOnlyArticleAccessor);
		}

		public IReadOnlyDevice GetDevice(string id)
		{
			var device = Graph.GetIdentifiable<Model.Device>(id);
			// Returns a new wrapper on every call; results for the same device still compare equal
			// because ReadOnlyDeviceAccessor equality goes by device.
			return null == device ? null : new ReadOnlyDeviceAccessor(GraphServices, device);
		}

		public IEnumerable<IReadOnlyDevice> GetDevices()
		{
			return Graph.GetIdentifiables<Model.Device>().Select(d => new ReadOnlyDeviceAccessor(GraphServices, d));
		}

		public IReadOnlyExtensibleGroup GetExtensibleGroup(string groupId)
		{
			var group =  Graph.GetIdentifiable<ExtensibleGroup>(groupId);
			return null == group ? null : new ReadOnlyExtensibleGroupAccessor(GraphServices, group);
		}
		
		public IEnumerable<IReadOnlyExtensibleGroup> GetExtensibleGroups(ExtensibleGroupType type)
		{
			// Keeps groups whose GroupTypeId equals the type's InternalId; a type with no matching
			// groups gives an empty sequence.
			return Graph.GetIdentifiables<ExtensibleGroup>().Where(eg => eg.GroupTypeId == type.InternalId).Select(eg => new ReadOnlyExtensibleGroupAccessor(GraphServices, eg));
		}

		public IEnumerable<IReadOnlyExtensibleGroup> GetExtensibleGroups()
		{
			return Graph.GetIdentifiables<ExtensibleGroup>().Select(eg => new ReadOnlyExtensibleGroupAccessor(GraphServices, eg));
		}

		public IReadOnlyGroup GetGroup(string id)
		{
			var project = Graph.GetIdentifiable<Project>(id);
			return null == project ? null : GroupAccessorFactory.ReadOnly(GraphServices, project);
		}

		public IEnumerable<IReadOnlyGroup> GetGroups()
		{
			return Graph.GetIdentifiables<Project>().Select(p => GroupAccessorFactory.ReadOnly(GraphServices, p));
		}

		public IReadOnlyNetwork GetNetwork(string id)
		{
			var network = Graph.GetIdentifiable<Business.SelectionTool.Model.Network.Network>(id);
			return null == network ? null : new ReadOnlyNetworkAccessor(GraphServices, network);
		}

		public IReadOnlyNetworkInterface GetNetworkInterface(string id)
		{
			var networkInterface = Graph.GetIdentifiable<Business.SelectionTool.Model.Network.NetworkInterface>(id);
			return null == networkInterface ? null : new ReadOnlyNetworkInterfaceAccessor(GraphServices, networkInterface);
		}

		public IEnumerable<IReadOnlyNetwork> GetNetworks()
		{
			// Networks are listed through the solution node, so a graph without one yields an
			// empty sequence instead of a null dereference.
			var solution = Graph.GetSolution();
			if (null == solution)
				return Enumerable.Empty<IReadOnlyNetwork>();
			return solution.GetNetworks(Graph).Select(n => new ReadOnlyNetworkAccessor(GraphServices, n));
		}

		public IReadOnlyGroup GetProject()
		{
			var solution = Graph.GetSolution();
			// The solution itself is wrapped as a group, the same way projects are in GetGroup.
			return null == solution ? null : GroupAccessorFactory.ReadOnly(GraphServices, solution);
		}

		public ISolutionGraph Graph => _graph;
	}
}
