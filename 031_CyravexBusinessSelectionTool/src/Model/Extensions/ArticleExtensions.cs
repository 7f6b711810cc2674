/*
 * Extension methods that attach things to an Article inside an ISolutionGraph and query what
 * surrounds it there. Adding goes through Plug, which inserts the new element as a node and links
 * it from the article with an association edge, so the article must already be in the graph and
 * the element must not be. Queries read either the article's own edges (the Direct variants and
 * the slot queries) or what the imported search's OutgoingNodes and IncomingEdges return, and then
 * filter by type. A second group reads the article's "ERow" and "CRow" property dictionaries and
 * turns them into string dictionaries or into one delimited text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Text;
using Cyravex.Xml;
using static Cyravex.Graph.Algorithms.Search<Cyravex.Graph.IGraph, Cyravex.Graph.INode, Cyravex.Graph.IEdge>.BreathFirst;

namespace Cyravex.Business.SelectionTool.Model.Extensions
{
    public static class ArticleExtensions
    {
        /// <summary>
        /// Plug throws if subArticle is already in the graph, so only new nodes can be attached.
        /// Afterwards the sub article takes its IsOrder flag from the Device the graph reports as
        /// its parent, and keeps its own value when there is none.
        /// </summary>
        public static void Add(this Article article, Article subArticle, ISolutionGraph graph)
        {
            AssertNotNull(article, subArticle, graph);
            AssertContains(graph, article);

            Plug(graph, article, subArticle);

            var parentDevice = graph.GetParent<Device>(subArticle);
            if (null != parentDevice)
            {
                subArticle.IsOrder = parentDevice.IsOrder;
            }
        }

        /// <summary>
        /// Items are added one at a time in sequence. A null element throws ArgumentNullException
        /// when it is reached, and the items added before it stay in the graph.
        /// </summary>
        public static void Add(this Article article, IEnumerable<Article> subArticles, ISolutionGraph graph)
        {
            AssertNotNull(article, subArticles, graph);

            foreach (var subArticle in subArticles)
            {
                Add(article, subArticle, graph);
            }
        }

        public static void Add(this Article article, NetworkInterface networkInterface, ISolutionGraph graph)
        {
            AssertNotNull(article, networkInterface, graph);
            AssertContains(graph, article);

            var networkInterfaces = GetNetworkInterfaces(article, graph).ToList();

            // An interface that already carries a position keeps it. Only a missing position is
            // filled in, taken from the interfaces already on the article, or 0 when the article
            // has none.
            if (!networkInterface.PositionInArticle.HasValue)
                networkInterface.PositionInArticle = networkInterfaces.Any() ?
                    networkInterfaces.Max(ni => ni.PositionInArticle.GetValueOrDefault()) :
                    0;

            Plug(graph, article, networkInterface);
        }

        public static void Add(this Article article, IEnumerable<NetworkInterface> networkInterfaces, ISolutionGraph graph)
        {
            AssertNotNull(article, networkInterfaces, graph);

            foreach (var networkInterface in networkInterfaces)
            {
                Add(article, networkInterface, graph);
            }
        }

        /// <summary>
        /// Throws ArgumentNullException with no parameter name. An array passed among other
        /// arguments counts as a single element, so Plug's toPlug is only checked for being null
        /// here; its entries are checked one by one later.
        /// </summary>
        private static void AssertNotNull(params object[] toAssert)
        {
            if (toAssert.Any(obj => obj == null))
            {
                throw new ArgumentNullException();
            }
        }

        private static void AssertContains(ISolutionGraph graph, INode node)
        {
            if (!graph.Exists(node))
            {
                throw new SolutionGraphException("node does not exist");
            }
        }

        /// <summary>
        /// No arguments are checked here. SolutionFactory builds the container from the type
        /// string, and the container becomes a node on an edge whose source is the article.
        /// </summary>
        public static ArticleContainer CreateArticleContainer(this Article article, ISolutionGraph graph,
            string containerType)
        {
            var container = SolutionFactory.CreateArticleContainer(containerType);
            graph.AddNode(container);

            graph.AddEdge(new IdentifiableAssociation
            {
                Source = article,
                Target = container
            });

            return container;
        }

        public static IEnumerable<Accessory> GetAccessories(this Article article, ISolutionGraph graph)
        {
            // This check runs before GetSubArticlesDirect, which checks again, so a missing
            // article fails here with a message that names the article node.
            if (!graph.Exists(article))
            {
                throw new SolutionGraphException("article node does not exist");
            }

            return article.GetSubArticlesDirect<Accessory>(graph);
        }

        /// <summary>
        /// Returns the <see cref="ArticleContainer"/> of the given Article. If no <see cref="ArticleContainer"/> of the <paramref name="article"/> exists <c>null</c> is returned.
        /// </summary>
        /// <param name="article"><see cref="Article"/> to return the <see cref="ArticleContainer"/> of.</param>
        /// <returns>The <see cref="ArticleContainer"/> of the <paramref name="article"/>. Will return <c>null</c> if no such <see cref="ArticleContainer"/> exists</returns>
        public static ArticleContainer GetArticleContainer(this Article article, ISolutionGraph graph)
        {
            AssertNotNull(article, graph);

            var parentContainer = graph.GetParent<ArticleContainer>(article);

            if (null == parentContainer)
            {
                return null;
            }

            // A container whose own parent is a Device is not returned, so only containers outside
            // a device count. In both cases null is the result.
            if (null != graph.GetParent<Device>(parentContainer))
            {
                return null;
            }

            return parentContainer;
        }
        /// <summary>
        /// Candidates come from the search's OutgoingNodes rather than only the article's own
        /// edges, as in GetSubArticlesDirect. A node passes if its Type is "Article" or it is an
        /// Article instance, its Type is not "OrderDelta", and, when excludeOrderOnly is set,
        /// SolutionGraphHelper does not mark it order-only. It must also be a T, and Distinct drops
        /// repeats.
        /// </summary>
        public static IEnumerable<T> GetSubArticles<T>(this Article article, ISolutionGraph graph, bool excludeOrderOnly = false)
            where T : Article
        {
            AssertNotNull(article, graph);

            return OutgoingNodes(graph, article).Where(node =>
                    (node.Type == "Article" || node is Article)
                    && node.Type != "OrderDelta" &&
                    (!excludeOrderOnly || !SolutionGraphHelper.IsOrderOnly(node)))
                .OfType<T>()
                .Select(item => item)
                .Distinct();
        }
        public static IEnumerable<T> GetSubArticlesDirect<T>(this Article article, ISolutionGraph graph)
            where T : Article
        {
            AssertNotNull(article, graph);
            AssertContains(graph, article);

            return graph.GetNodesFromOutgoingEdges<T>(article);
        }

        /// <summary>
        /// Returns the <see cref="Device"/> of the given Article. If no <see cref="Device"/> of the <paramref name="article"/> exists <c>null</c> is returned.
        /// </summary>
        /// <param name="article"><see cref="Article"/> to return the <see cref="Device"/> of.</param>
        /// <returns>The <see cref="Device"/> of the <paramref name="article"/>. Will return <c>null</c> if no such <see cref="Device"/> exists</returns>
        public static Device GetDevice(this Article article, ISolutionGraph graph)
        {
            // Unlike most methods here, neither argument is checked for null.
            return graph.GetParent<Device>(article);
        }

        /// <summary>
        /// Returns null for a null article or when neither row dictionary has entries. E rows come
        /// before C rows, each written as key=value followed by the separator. For example, E {a=1,
        /// b=2} and C {c=3} with ";" and no header give "a=1;b=2;c=3;", which trimming turns into
        /// "a=1;b=2;c=3".
        /// </summary>
        public static string GetEcRowsAsRawText(this Article article, string rowsSeparator = ";", bool withHeader = false, ArticleProperties.Values.RowTypes rowTypes = ArticleProperties.Values.RowTypes.Undefine)
        {
            if (null == article)
                return null;

            if (!HasEcRows(article))
                return null;

            string rawText = null;
            var eRows = article.GetProperty("ERow") as IScalarTypeDictionary<string, object>;
            if (null != eRows)
            {
                if (rowTypes == ArticleProperties.Values.RowTypes.Undefine ||
                    rowTypes == ArticleProperties.Values.RowTypes.E)
                {
                    // Appending to a null string yields just the header, so the first section
                    // needs no initial value.
                    if (withHeader)
                        rawText += $"E:{Environment.NewLine}";

                    rawText = eRows.Aggregate(rawText, (current, eRow) =>
                        current + $"{eRow.Key}={eRow.Value}{rowsSeparator}");
                }
            }

            var cRows = article.GetProperty("CRow") as IScalarTypeDictionary<string, object>;
            if (null != cRows)
            {
                if (rowTypes == ArticleProperties.Values.RowTypes.Undefine ||
                    rowTypes == ArticleProperties.Values.RowTypes.C)
                {
                    // The C header follows straight after the last E separator, as in
                    // "E:<newline>a=1;C:<newline>c=3;". Only the end of the whole text is trimmed.
                    if (withHeader)
                        rawText += $"C:{Environment.NewLine}";

                    rawText = cRows.Aggregate(rawText, (current, cRow) =>
                        current + $"{cRow.Key}={cRow.Value}{rowsSeparator}");
                }
            }

            // Nothing is written when rowTypes selects a kind whose dictionary is missing, and the
            // result is then null even though HasEcRows was true.
            if (!string.IsNullOrEmpty(rawText) &&
                !string.IsNullOrEmpty(rowsSeparator))
                rawText = rawText.TrimEnd(rowsSeparator);

            return rawText;
        }

        public static Dictionary<string, string> GetCRows(this Article article)
        {
            return GetEcRows(article, "CRow");
        }

        public static Dictionary<string, string> GetERows(this Article article)
        {
            return GetEcRows(article, "ERow");
        }

        /// <summary>
        /// Returns an empty dictionary when the property is missing or is not an
        /// IScalarTypeDictionary. Each value becomes text through ToString.
        /// </summary>
        private static Dictionary<string, string> GetEcRows(this Article article, string ecTypePropertyKey)
        {
            AssertNotNull(article);

            var ecRows = article.GetProperty(ecTypePropertyKey) as IScalarTypeDictionary<string, object>;

            return (Dictionary<string, string>)ecRows?.ToDictionary(ecRow => ecRow.Key,
                       ecRow => ecRow.Value.ToString()) ?? new Dictionary<string, string>();
        }

        public static IEnumerable<NetworkInterface> GetNetworkInterfaces(this Article article, ISolutionGraph graph)
        {
            AssertNotNull(article, graph);

            // Interfaces without a PositionInArticle sort as 0.
            return OutgoingNodes(graph, article)
                .OfType<NetworkInterface>()
                .OrderBy(item => item.PositionInArticle.GetValueOrDefault());
        }

        public static IEnumerable<NetworkInterface> GetNetworkInterfacesDirect(this Article article, ISolutionGraph graph)
        {
            AssertNotNull(article, graph);

            // Same filter and order as GetNetworkInterfaces, but only over nodes on the article's
            // own outgoing edges.
            return graph.GetNodesFromOutgoingEdges(article)
                .OfType<NetworkInterface>()
                .OrderBy(item => item.PositionInArticle.GetValueOrDefault());
        }

        public static IEnumerable<Network.Network> GetNetworks(this Article article, ISolutionGraph graph)
        {
            AssertNotNull(article, graph);

            return OutgoingNodes(graph, article)
                .OfType<Network.Network>();
        }

        public static IEnumerable<PhysicalConnection> GetPhysicalConnections(this Article article, ISolutionGraph graph)
        {
            AssertNotNull(article, graph);

            // Copying the edges into a list fixes which edges are filtered at the time of the
            // call.
            return OutgoingEdges(graph, article)
                .ToList()
                .OfType<PhysicalConnection>();
        }

        public static IEnumerable<Port> GetPorts(this Article article, ISolutionGraph graph)
        {
            AssertNotNull(article, graph);

            var allPorts = new List<Port>();

            // Ports are gathered per interface, with interfaces in position order and each
            // interface's ports in Sort order. Distinct then drops a port reached through more
            // than one interface.
            foreach (var networkInterface in GetNetworkInterfaces(article, graph).OrderBy(ni => ni.PositionInArticle))
            {
                allPorts.AddRange(
                    graph.GetOutgoingEdges(networkInterface)
                        .OfType<Port>()
                        .OrderBy(p => p.Sort));
            }

            return allPorts.Distinct();
        }

        public static Slot GetSlotIncoming(this Article article, ISolutionGraph graph)
        {
            // Returns the first slot in the order IncomingEdges yields, or null when no slot
            // passes the filter.
            return article.GetSlotsIncoming(graph).FirstOrDefault();
        }

        public static IEnumerable<Slot> GetSlotsIncoming(this Article article, ISolutionGraph graph)
        {
            // ReSharper disable once ConvertToLocalFunction
            Func<Slot, bool> shouldSlotBeAdded = slot => !(slot.Target is Rack) && !(slot.Source == article);
            return IncomingEdges(graph, article).OfType<Slot>().Where(shouldSlotBeAdded);
        }

        public static IEnumerable<Slot> GetSlotsOutgoing(this Article article, ISolutionGraph graph)
        {
            AssertNotNull(article, graph);

            // Only the article's direct outgoing Slot edges, without the Rack and source filter of
            // GetSlotsIncoming.
            return graph.GetOutgoingEdges(article).OfType<Slot>();
        }

        public static IEnumerable<ITransmissionMedium> GetTransmissionMediums(this Article article, ISolutionGraph graph)
        {
            AssertNotNull(article, graph);

            return OutgoingNodes(graph, article).OfType<ITransmissionMedium>();
        }

        #region [ internals ]
        /// <summary>
        /// Lets GetEcRowsAsRawText return null instead of an empty string when both dictionaries
        /// are missing or empty.
        /// </summary>
        private static bool HasEcRows(Article article)
        {
            if (article == null)
            {
                return false;
            }

            var eRows = article.GetProperty("ERow") as IScalarTypeDictionary<string, object>;
            var cRows = article.GetProperty("CRow") as IScalarTypeDictionary<string, object>;

            return (null != eRows && eRows.Any()) || (null != cRows && cRows.Any());
        }
        #endregion

        /// <summary>
        /// checks if given article is a foreign product.
        /// </summary>
        public static bool IsForeignProduct(this Article article, IProductService productService)
        {
            // A match in either article group decides the result before the property is read.
            // Neither article nor productService is checked for null.
            if (productService.IsMemberOfArticleGroup(article.Mlfb, "ForeignProduct"))
                return true;

            if (productService.IsMemberOfArticleGroup(article.Mlfb, "IntegratedForeignProduct"))
                return true;

            // This is the case for customized bearbeiter I (account is used to load ForeignProducts instead of TechData) which can not be considered
            // as ForeignProduct simply because a customer has given its own MLFB.
            if (article.ContainsKey("IsForeignArticle") && Convert.ToBoolean(article.GetProperty("IsForeignArticle")))
                return true;

            return false;
        }

        /// <summary>
        /// Each element is checked for null and for already being in the graph. It is then added as
        /// a node and linked from the article by an association from SolutionFactory, and an
        /// association that already exists throws SolutionGraphException.
        /// </summary>
        private static void Plug(ISolutionGraph graph, Article article, params Identifiable[] toPlug)
        {
            AssertNotNull(graph, article, toPlug);
            AssertContains(graph, article);

            foreach (var identifiable in toPlug)
            {
                AssertNotNull(identifiable);

                if (graph.Exists((identifiable)))
                {
                    throw new SolutionGraphException("element of toPlug exists");
                }

                graph.AddNode(identifiable);

                var association = SolutionFactory.CreateIdentifiableAssociation(article, identifiable);

                if (graph.ExistsIdentifiableAssociation(association))
                {
                    throw new SolutionGraphException("association exists");
                }

                graph.AddEdge(association);
            }
        }
    }
}
