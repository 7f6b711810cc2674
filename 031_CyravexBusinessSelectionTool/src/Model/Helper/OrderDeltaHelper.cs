using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Business.SelectionTool.Model.Helper
{
    /// <summary>
    /// Helps with OrderDelta.
    /// </summary>
    public static class OrderDeltaHelper
    {
        #region [ Methods ]

        /// <summary>
        /// Adds an Orderdelta into a Device
        /// </summary>
        /// <param name="graph">SolutionGraph</param>
        /// <param name="orderDelta">The OrderDelta</param>
        /// <param name="device">The Device</param>
        public static OrderDelta AddTo(ISolutionGraph graph, OrderDelta orderDelta, Device device)
        {
            // Only the device is checked here; a null graph or orderDelta is left to
            // DeviceExtensions.Add.
            if (null == device)
            {
                throw new ArgumentNullException("device");
            }

            DeviceExtensions.Add(device, orderDelta, graph);

            return orderDelta;
        }

        /// <summary>
        /// Adds an Orderdelta into an ArticleContainer
        /// </summary>
        /// <param name="graph">SolutionGraph</param>
        /// <param name="orderDelta">The OrderDelta</param>
        /// <param name="articleContainer">The ArticleContainer</param>
        public static OrderDelta AddTo(ISolutionGraph graph, OrderDelta orderDelta, ArticleContainer articleContainer)
        {
            // Only the container is checked here; a null graph or orderDelta is left to
            // ArticleContainerHelper.AddOrderDelta.
            if (null == articleContainer)
            {
                throw new ArgumentNullException("articleContainer");
            }

            ArticleContainerHelper.AddOrderDelta(graph, articleContainer, orderDelta);

            return orderDelta;
        }

        /// <summary>
        /// Returns unplugged OrderDelta for a specific article-number (MLFB). Optionally an EC can also be specified to get the actual piece of unplugged order delta.
        /// </summary>
        public static OrderDelta GetOrderDelta(ISolutionGraph solutionGraph, string mlfb, ArticleContainer articleContainer, string uId)
        {
            // Deltas are filtered lazily by exact, case-sensitive MLFB equality; a null mlfb
            // matches only deltas whose Mlfb is also null.
            var deltas = ArticleContainerHelper.GetOrderDeltas(solutionGraph, articleContainer).Where(d => d.Mlfb == mlfb);
            return GetMlfbEcDelta(uId, deltas);
        }

        /// <summary>
        /// Returns unplugged OrderDelta for a specific article-number (MLFB). Optionally an EC can also be specified to get the actual piece of unplugged order delta.
        /// </summary>
        public static OrderDelta GetOrderDelta(ISolutionGraph solutionGraph, Article article, Device device, string uId)
        {
            var deltas = device.GetArticlesUnpluggedWithOrderOnly<OrderDelta>(solutionGraph, true).Where(d => d.Mlfb == article.Mlfb);
            return GetMlfbEcDelta(uId, deltas);
        }

        /// <summary>
        /// Returns unplugged OrderDelta for a specific article-number (MLFB [order only]). Optionally an EC can also be specified to get the actual piece of unplugged order delta.
        /// </summary>
        public static OrderDelta GetOrderDelta(ISolutionGraph solutionGraph, string mlfb, Device device, string uId)
        {
            // Unlike the Article overload, this one keeps only deltas flagged IsOrder, so a delta
            // that is not an order is never returned here even when the MLFB matches.
            var deltas = device.GetArticlesUnpluggedWithOrderOnly<OrderDelta>(solutionGraph, true).Where(d => d.Mlfb == mlfb && d.IsOrder);
            return GetMlfbEcDelta(uId, deltas);
        }

        /// <summary>
        /// Returns all OrderDeltas contained in given <paramref name="identifiable"/>
        /// </summary>
        /// <param name="graph"><see cref="ISolutionGraph"/> containing <paramref name="identifiable"/></param>
        /// <param name="identifiable"><see cref="Identifiable"/> containing <see cref="OrderDelta"/>s. Can be a <see cref="Device"/> or a <see cref="ArticleContainer"/></param>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="graph"/> or <paramref name="identifiable"/> parameter is null</exception>
        /// <returns>All <see cref="OrderDelta"/>s contained in <paramref name="graph"/> and <paramref name="identifiable"/></returns>
        public static IEnumerable<OrderDelta> GetOrderDeltas(ISolutionGraph graph, Identifiable identifiable)
        {
            if (null == graph)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == identifiable)
            {
                throw new ArgumentNullException("identifiable");
            }


            // Only direct children reached by outgoing edges are returned, not OrderDeltas nested
            // deeper below the identifiable.
            return graph.GetNodesFromOutgoingEdges<OrderDelta>(identifiable);
        }

        public static string GetUId(Article article)
        {
            // The key is the MLFB, a semicolon, then the comma-separated E and C rows with
            // headers; it is null-safe because string concatenation treats a null row text as
            // empty.
            var mlfbEc = article.Mlfb + ";" + article.GetEcRowsAsRawText(",", true);

            var articleBought = article as OrderDelta;
            if (articleBought == null)
                return mlfbEc;

            // For an OrderDelta a non-empty EcString replaces the computed key, so GetMlfbEcDelta
            // can match deltas by EcString against this value.
            var ec = articleBought.EcString;
            return string.IsNullOrEmpty(ec) ? mlfbEc : ec;
        }

        #endregion

        #region [ Helpers ]

        private static OrderDelta GetMlfbEcDelta(string uId, IEnumerable<OrderDelta> mlfbDeltas)
        {
            // With no uId the first delta of the MLFB is returned in enumeration order; otherwise
            // only an exact EcString match counts, and null is returned when nothing matches.
            return string.IsNullOrEmpty(uId) ? mlfbDeltas.FirstOrDefault() : mlfbDeltas.Where(d => d.EcString == uId).FirstOrDefault();
        }

        #endregion
    }
}
