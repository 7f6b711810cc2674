using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model.Extensions
{
    /// <summary>
    /// Extensions that attach identifiables to a solution and read its networks.
    /// </summary>
    public static class SolutionExtensions
    {
        /// <summary>
        /// The solution's list of equipment locations, as the JSON text stored under this name.
        /// </summary>
        public static string EquipmentIdentifierLocations(this Solution solution)
        {
            return solution.GetProperty(nameof(EquipmentIdentifierLocations)) as string;
        }

        /// <summary>
        /// The solution's list of equipment units, as the JSON text stored under this name.
        /// </summary>
        public static string EquipmentIdentifierUnits(this Solution solution)
        {
            return solution.GetProperty(nameof(EquipmentIdentifierUnits)) as string;
        }

        /// <summary>
        ///     Adds an <see cref="Identifiable" /> to the <see cref="Solution" />. The <see cref="Solution" /> must be part
        ///     of the
        ///     <paramref name="graph" />. The given <paramref name="identifiable" /> must not be part of the
        ///     <see cref="ISolutionGraph" />.
        ///     The <see cref="Solution" /> and <paramref name="identifiable" /> will become connected via an
        ///     <see cref="IdentifiableAssociation" />.
        /// </summary>
        /// <param name="solution"></param>
        /// <param name="identifiable"></param>
        /// <param name="graph"></param>
        /// <exception cref="SolutionGraphException">
        ///     Thrown if the <see cref="Solution" /> does not exist or the
        ///     <paramref name="identifiable" /> exists in the <see cref="ISolutionGraph" />.
        /// </exception>
        /// <exception cref="ArgumentNullException">Thrown if any paramter <see cref="null" />.</exception>
        public static void Add(this Solution solution, Identifiable identifiable, ISolutionGraph graph)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));

            if (null == solution)
                throw new ArgumentNullException(nameof(solution));

            if (null == identifiable)
                throw new ArgumentNullException(nameof(identifiable));

            if (!graph.Exists(solution))
                throw new SolutionGraphException("missing solution");

            if (graph.Exists(identifiable))
                throw new SolutionGraphException("identifiable exists");

            // The node is added before the edge, so the edge never refers to a node outside the
            // graph.
            graph.AddNode(identifiable);

            // The edge check keeps a repeated association from being added twice.
            if (!graph.ExistsEdge(solution, identifiable))
                graph.AddEdge(new IdentifiableAssociation {Source = solution, Target = identifiable});
        }

        public static IEnumerable<Network.Network> GetNetworks(this Solution solution, ISolutionGraph graph)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));

            if (null == solution)
                throw new ArgumentNullException(nameof(solution));

            // Only direct children are returned. Networks nested deeper are not included.
            return graph.GetDirectChildren<Network.Network>(solution);
        }
    }
}
