/*
 * Does for sketches what the container helper does for containers. AddSketchItem adds new items as
 * nodes and links them to an existing sketch through Plug. The queries collect items, boxes,
 * devices or racks. GetDirectDescendantSketchItems follows only the sketch's own outgoing edges;
 * the other queries walk the whole outgoing subgraph breadth-first and keep nodes of the wanted
 * kind, without duplicates. Predecessor and successor look up the sketch at position −1 or +1
 * through SketchContainerHelper.GetSketch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model.Sketches
{
    public static class SketchHelper
    {
        public static void AddSketchItem(ISolutionGraph graph, Sketch sketch, params SketchItem[] item)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == sketch)
            {
                throw new ArgumentNullException("sketch");
            }

            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (!graph.Exists(sketch))
            {
                throw new SolutionGraphException("sketch does not exist");
            }

            // Each item must be new to the graph. A failure part-way leaves the earlier items
            // added and linked.
            foreach (var i in item)
            {
                if (graph.Exists(i))
                {
                    throw new SolutionGraphException("item exists");
                }

                graph.AddNode(i);

                Plug(graph, sketch, i);
            }
        }

        /// <summary>
        /// Returns items at any depth below the sketch, not only those linked to it directly.
        /// </summary>
        public static IEnumerable<SketchItem> GetAllDescendantSketchItems(ISolutionGraph graph, Sketch sketch)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == sketch)
            {
                throw new ArgumentNullException("sketch");
            }

            // Same concrete-graph cast as in the container helper: other ISolutionGraph types
            // throw InvalidCastException.
            Graph.Graph g = (Graph.Graph)(object)graph;
            var nodes = g.SearchBreathFirstOutgoing2(sketch, null, node => false);
            // A node passes the Where if its Type string or runtime type matches, but OfType keeps
            // only real SketchItem instances.
            var sketchItems = nodes.Where(node => node.Type == "SketchItem" || (node is SketchItem)).OfType<SketchItem>();
            var uniqueSketchItems = sketchItems.Select(item => item);
            var distinctUnifiedSketchItems = uniqueSketchItems.Distinct();

            return distinctUnifiedSketchItems;
        }

        /// <summary>
        /// Looks only one hop out: an item reachable only through another node is not returned.
        /// </summary>
        public static IEnumerable<SketchItem> GetDirectDescendantSketchItems(ISolutionGraph graph, Sketch sketch)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == sketch)
            {
                throw new ArgumentNullException("sketch");
            }

            Graph.Graph g = (Graph.Graph)(object)graph;
            var nodes = g.GetNodesFromOutgoingEdges(sketch);
            var outgoingNodes = nodes.Where(node => node.Type == "SketchItem" || (node is SketchItem)).OfType<SketchItem>();
            var uniqueSketchItems = outgoingNodes.Select(item => item);
            var distinctUnifiedSketchItems = uniqueSketchItems.Distinct();

            return distinctUnifiedSketchItems;
        }

        /// <summary>
        /// Finds the sketch one position lower; for example, position 3 finds the sketch at
        /// position 2. Position 0 gives −1 and returns null without searching. A gap in the
        /// numbering also gives null. Through GetSketches, a graph without a container throws.
        /// </summary>
        public static Sketch GetPredecessorSketch(ISolutionGraph graph, Sketch source)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == source)
            {
                throw new ArgumentNullException("source");
            }

            Func<Sketch, bool> predicate = sketch => sketch.PositionInContainer == source.PositionInContainer - 1;

            if (0 > source.PositionInContainer - 1)
            {
                return null;
            }
            
            return SketchContainerHelper.GetSketch(graph, predicate);
        }

        /// <summary>
        /// Like the other subgraph queries, this includes boxes at any depth reachable from the
        /// sketch.
        /// </summary>
        public static IEnumerable<SketchBox> GetSketchBoxes(ISolutionGraph graph, Sketch sketch)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == sketch)
            {
                throw new ArgumentNullException("sketch");
            }

            Graph.Graph g = (Graph.Graph)(object)graph;
            var nodes = g.SearchBreathFirstOutgoing2(sketch, null, node => false);
            var sBoxes = nodes.Where(node => node.Type == "SketchBox" || (node is SketchBox)).OfType<SketchBox>();
            var uniqueSketchBox = sBoxes.Select(item => item);
            var distinctUnifiedSketchBoxes = uniqueSketchBox.Distinct();

            return distinctUnifiedSketchBoxes;
        }

        public static IEnumerable<SketchDevice> GetSketchDevices(ISolutionGraph graph, Sketch sketch)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == sketch)
            {
                throw new ArgumentNullException("sketch");
            }

            Graph.Graph g = (Graph.Graph)(object)graph;
            var nodes = g.SearchBreathFirstOutgoing2(sketch, null, node => false);
            var sDevices = nodes.Where(node => node.Type == "SketchDevice" || (node is SketchDevice)).OfType<SketchDevice>();
            var uniqueSketchDevices = sDevices.Select(item => item);
            var distinctUnifiedSketchDevices = uniqueSketchDevices.Distinct();

            return distinctUnifiedSketchDevices;
        }

        public static IEnumerable<SketchRack> GetSketchRacks(ISolutionGraph graph, Sketch sketch)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == sketch)
            {
                throw new ArgumentNullException("sketch");
            }

            Graph.Graph g = (Graph.Graph)(object)graph;
            var nodes = g.SearchBreathFirstOutgoing2(sketch, null, node => false);
            var sRacks = nodes.Where(node => node.Type == "SketchRack" || (node is SketchRack)).OfType<SketchRack>();
            var uniqueSketchRack = sRacks.Select(item => item);
            var distinctUnifiedSketchRacks = uniqueSketchRack.Distinct();

            return distinctUnifiedSketchRacks;
        }

        /// <summary>
        /// There is no upper-bound check. Past the last position, GetSketch finds no match and
        /// returns null.
        /// </summary>
        public static Sketch GetSuccessorSketch(ISolutionGraph graph, Sketch source)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == source)
            {
                throw new ArgumentNullException("source");
            }

            Func<Sketch, bool> predicate = sketch => sketch.PositionInContainer == source.PositionInContainer + 1;

            return SketchContainerHelper.GetSketch(graph, predicate);
        }

        /// <summary>
        /// Links items that are already nodes; null or absent items throw. An edge is added only if
        /// it is missing, so repeated calls are harmless.
        /// </summary>
        public static void Plug(ISolutionGraph graph, Sketch sketch, params SketchItem[] item)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == sketch)
            {
                throw new ArgumentNullException("sketch");
            }

            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (!graph.Exists(sketch))
            {
                throw new SolutionGraphException("sketch does not exist");
            }

            foreach (var i in item)
            {
                if (null == i)
                {
                    throw new SolutionGraphException("item must not be null");
                }

                if (!graph.Exists(i))
                {
                    throw new SolutionGraphException("item does not exist");
                }

                if (!graph.ExistsEdge(sketch, i))
                {
                    graph.AddEdge(SolutionFactory.CreateIdentifiableAssociation(sketch, i));
                }
            }
        }
    }
}
