/*
 * Keeps a tree of configurator business objects inside a graph. Each element is added as a node
 * and linked to its parent by an association edge, and children are read back through the parent's
 * composite outgoing edges. Parents are found through incoming edges, and the root is the first
 * root node of the composition type. An element's TreeId is its parent's TreeId, a '.' and its own
 * name, so the id spells out the path from the root.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Helper
{
	public static class UserSelectionConfiguratorHelper
	{
		public const char TreeIdSeparator = '.';

		public static void AddNode(IGraph graph, UserSelectionConfiguratorBusinessObject parent, Identifiable element)
		{
			graph.AddNode(element);
			// GetChildren only follows Composite outgoing edges, so an element is found as a child
			// only if this association is of that kind.
			graph.AddEdge(SolutionFactory.CreateIdentifiableAssociation(parent, element));
		}

		public static void AddRootNode(IGraph graph, UserSelectionConfiguratorBusinessObject businessObject)
		{
			graph.AddNode(businessObject);
		}

		public static UserSelectionConfiguratorBusinessObject GetChild(IGraph graph, UserSelectionConfiguratorBusinessObject parent, string name)
		{
			return GetChildren(graph, parent).FirstOrDefault(child => child.Name == name);
		}

		public static IEnumerable<UserSelectionConfiguratorBusinessObject> GetChildren(IGraph graph, UserSelectionConfiguratorBusinessObject parent)
		{
			return graph.GetNodesFromOutgoingEdges<UserSelectionConfiguratorBusinessObject>(parent, AggregationType.Composite);
		}

		public static UserSelectionConfiguratorBusinessObject GetParent(IGraph graph, UserSelectionConfiguratorBusinessObject child)
		{
			// Returns the first incoming neighbour that is a business object, or null when there
			// is none.
			return graph.GetNodesFromIncomingEdges(child).OfType<UserSelectionConfiguratorBusinessObject>().FirstOrDefault();
		}

		public static UserSelectionConfiguratorBusinessObject GetParentSafe(IGraph graph, UserSelectionConfiguratorBusinessObject child)
		{
			// A null child gives null here instead of being passed to the graph query.
			if (child == null) return null;

			return graph.GetNodesFromIncomingEdges(child).OfType<UserSelectionConfiguratorBusinessObject>().FirstOrDefault();
		}

		public static UserSelectionConfiguratorComposition GetRoot(IGraph graph)
		{
			return graph.GetRootNodesOfType<UserSelectionConfiguratorComposition>().FirstOrDefault();
		}

		public static void SetNameAndTreeId(string name, UserSelectionConfiguratorBusinessObject parent, UserSelectionConfiguratorBusinessObject element)
		{
			element.Name = name;
			// For example, parent TreeId "Root.Items" and name "2" give "Root.Items.2"; the parent
			// must not be null.
			element.TreeId = parent.TreeId + TreeIdSeparator + name;
		}
	}
}
