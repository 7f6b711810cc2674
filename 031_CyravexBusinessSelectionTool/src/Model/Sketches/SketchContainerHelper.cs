/*
 * Builds and queries the solution → container → sketch layer of a solution graph. AddContainer
 * needs the solution already in the graph; it adds the container and an edge from the solution.
 * AddSketch needs the container in place; it adds each sketch and links it through Plug. The
 * queries take the first SketchContainer, walk breadth-first along outgoing edges and return the
 * sketches found, ordered by PositionInContainer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model.Sketches
{
    public static class SketchContainerHelper
    {
        public static void AddContainer(ISolutionGraph graph, Solution solution, SketchContainer container)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == solution)
            {
                throw new ArgumentNullException("solution");
            }

            if (null == container)
            {
                throw new ArgumentNullException("container");
            }

            // The solution must already be a node, and the container must be new; either failure
            // throws before the graph is changed.
            if (!graph.Exists(solution))
            {
                throw new SolutionGraphException("missing solution");
            }

            if (graph.Exists(container))
            {
                throw new SolutionGraphException("container exists");
            }

            graph.AddNode(container);

            // The edge is added only if it is missing.
            if (!graph.ExistsEdge(solution, container))
            {
                graph.AddEdge(new IdentifiableAssociation { Source = solution, Target = container });
            }
        }

        public static void AddSketch(ISolutionGraph graph, SketchContainer container, params Sketch[] sketch)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == container)
            {
                throw new ArgumentNullException("container");
            }

            if (sketch == null)
            {
                throw new ArgumentNullException("sketch");
            }

            if (!graph.Exists(container))
            {
                throw new SolutionGraphException("container does not exist");
            }

            // Sketches are checked and added one at a time. If a later sketch already exists, the
            // exception leaves the earlier ones added and linked.
            foreach (var item in sketch)
            {
                if (graph.Exists(item))
                {
                    throw new SolutionGraphException("sketch exists");
                }

                graph.AddNode(item);

                Plug(graph, container, item);
            }
        }

        public static SketchContainer GetContainer(ISolutionGraph graph)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            // Returns null when the graph has no container. With several containers, only the
            // first in enumeration order is used.
            return graph.GetIdentifiables<SketchContainer>().FirstOrDefault();
        }

        /// <summary>
        /// Returns one past the highest position, i.e. the next free slot: positions 0, 1, 4 give
        /// 5, and no sketches give 0. It still throws when there is no container.
        /// </summary>
        public static int GetMaxSketchPosition(ISolutionGraph graph)
        {
            var sketches = GetSketches(graph).ToList();

            if (!sketches.Any())
            {
                return 0;
            }

            return sketches.Max(item => item.PositionInContainer) + 1;
        }

        public static Sketch GetSketch(ISolutionGraph graph, Func<Sketch, bool> predicate)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            // Returns null when no sketch matches. The predecessor and successor lookups depend on
            // this to detect the ends of the sequence.
            return GetSketches(graph).FirstOrDefault(predicate);
        }

        public static IEnumerable<Sketch> GetSketches(ISolutionGraph graph)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            SketchContainer container = GetContainer(graph);

            // Unlike GetContainer, this throws when there is no container, so every query built on
            // it does too.
            if (null == container)
            {
                throw new SolutionGraphException("container does not exist");
            }

            // The cast is to the concrete graph class, so an ISolutionGraph of any other type
            // raises InvalidCastException here.
            Graph.Graph g = (Graph.Graph)(object)graph;
            var nodes = g.SearchBreathFirstOutgoing2(container, null, node => false);
            // A node passes the Where if its Type string or its runtime type matches, but OfType
            // then keeps only real Sketch instances.
            var sketches = nodes.Where(node => node.Type == "Sketch" || (node is Sketch)).OfType<Sketch>();
            // Distinct collapses nodes reached by more than one path. It uses the element type's
            // equality.
            var distinctSketches = sketches.Distinct();
            // Filtering, de-duplication and ordering are deferred until the caller enumerates.
            // OrderBy is stable, so sketches with equal positions keep their search order.
            var orderedSketches = distinctSketches.OrderBy(sketch => sketch.PositionInContainer);

            return orderedSketches;
        }

        /// <summary>
        /// Only links sketches that are already nodes; missing nodes or null entries throw.
        /// Existing edges are skipped, so calling this twice adds no duplicate edges.
        /// </summary>
        private static void Plug(ISolutionGraph graph, SketchContainer container, params Sketch[] sketch)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == container)
            {
                throw new ArgumentNullException("container");
            }

            if (sketch == null)
            {
                throw new ArgumentNullException("sketch");
            }

            if (!graph.Exists(container))
            {
                throw new SolutionGraphException("container does not exist");
            }

            foreach (var item in sketch)
            {
                if (null == item)
                {
                    throw new SolutionGraphException("sketch must not be null");
                }

                if (!graph.Exists(item))
                {
                    throw new SolutionGraphException("sketch does not exist");
                }

                if (!graph.ExistsEdge(container, item))
                {
                    graph.AddEdge(SolutionFactory.CreateIdentifiableAssociation(container, item));
                }
            }
        }
    }
}
