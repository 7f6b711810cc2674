/*
 * Attaches articles, order deltas and transmission media to an article container in a solution
 * graph, and reads articles and order deltas back. Each add method first checks its arguments and
 * the container's presence in the graph. Some methods can add a missing container through the
 * solution first. Each then refuses a child node that already exists, adds the child as a node,
 * and links it with a container-to-child association unless that edge is already there. The read
 * methods walk the container's outgoing edges, which is where the add methods place their links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model.Helper
{
    public static class ArticleContainerHelper
    {
        /// <summary>
        /// When createContainer is false, the container must already be in the graph. When it is
        /// true, a missing container is added through the solution before any article is touched.
        /// Articles are handled one at a time, so if a later element is null or already in the
        /// graph, the exception leaves the earlier articles added and linked.
        /// </summary>
        public static void AddArticles(ISolutionGraph graph, ArticleContainer articleContainer, Article[] articles,
            bool createContainer = true)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }
            if (null == articleContainer)
            {
                throw new ArgumentNullException("articleContainer");
            }
            if (articles == null)
            {
                throw new ArgumentNullException("articles");
            }

            // Existence is checked once here and the result is reused by both branches below.
            var containerExists = graph.Exists(articleContainer);
            if (!createContainer && !containerExists)
            {
                throw new SolutionGraphException("article Container does not exist");
            }

            if (createContainer && !containerExists)
            {
                graph.GetSolution().Add(articleContainer, graph);
            }

            foreach (var solutionArticle in articles)
            {
                if (null == solutionArticle)
                {
                    throw new SolutionGraphException("elements of article must not be null");
                }

                if (graph.Exists(solutionArticle))
                {
                    throw new SolutionGraphException("article does exist");
                }

                graph.AddNode(solutionArticle);

                if (!graph.ExistsEdge(articleContainer, solutionArticle))
                {
                    graph.AddEdge(SolutionFactory.CreateIdentifiableAssociation(articleContainer, solutionArticle));
                }
            }
        }

        /// <summary>
        /// Unlike AddArticles, this method never creates the container, so a container missing from
        /// the graph throws. The link is built directly, with the container as Source and the delta
        /// as Target.
        /// </summary>
        public static void AddOrderDelta(ISolutionGraph graph, ArticleContainer articleContainer,
            OrderDelta orderDelta)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }
            if (null == articleContainer)
            {
                throw new ArgumentNullException("articleContainer");
            }
            if (null == orderDelta)
            {
                throw new ArgumentNullException("orderDelta");
            }

            if (!graph.Exists(articleContainer))
            {
                throw new SolutionGraphException("missing solution");
            }

            if (graph.Exists(orderDelta))
            {
                throw new SolutionGraphException("orderDelta exists");
            }

            graph.AddNode(orderDelta);

            if (!graph.ExistsEdge(articleContainer, orderDelta))
            {
                graph.AddEdge(new IdentifiableAssociation {Source = articleContainer, Target = orderDelta});
            }
        }

        /// <summary>
        /// Container handling matches AddArticles. The container can be added to the solution
        /// before the check on the medium throws, and in that case it stays in the graph.
        /// </summary>
        public static void AddTransmissionMedium(ISolutionGraph graph, ArticleContainer articleContainer,
            ITransmissionMedium transmissionMedium, bool createContainer = true)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == articleContainer)
            {
                throw new ArgumentNullException("articleContainer");
            }
            if (transmissionMedium == null)
            {
                throw new ArgumentNullException("transmissionMedium");
            }

            var containerExists = graph.Exists(articleContainer);
            if (!createContainer && !containerExists)
            {
                throw new SolutionGraphException("article Container does not exist");
            }

            if (createContainer && !containerExists)
            {
                graph.GetSolution().Add(articleContainer, graph);
            }

            if (graph.Exists(transmissionMedium))
            {
                throw new SolutionGraphException("transmissionMedium does exist");
            }

            graph.AddNode(transmissionMedium);
            if (!graph.ExistsEdge(articleContainer, transmissionMedium))
            {
                graph.AddEdge(SolutionFactory.CreateIdentifiableAssociation(articleContainer, transmissionMedium));
            }
        }

        /// <summary>
        /// Creates a fresh container of containerType, links it below the given container and
        /// returns the new one. The arguments are not checked, and neither is the given container's
        /// presence in the graph.
        /// </summary>
        public static ArticleContainer CreateArticleContainer(ISolutionGraph solutionGraph,
            ArticleContainer articleContainer, string containerType)
        {
            var slotArticleContainer = SolutionFactory.CreateArticleContainer(containerType);
            solutionGraph.AddNode(slotArticleContainer);
            solutionGraph.AddEdge(new IdentifiableAssociation
            {
                Source = articleContainer,
                Target = slotArticleContainer
            });

            return slotArticleContainer;
        }

        /// <summary>
        /// The argument checks run at call time, but the filter runs lazily each time the result is
        /// enumerated. A node qualifies if its Type is "Article" or it is an Article instance, and
        /// its Type is not "OrderDelta". With excludeOrderOnly set, a node is also rejected when
        /// IsOrderOnly is true for it. For example, an Article instance whose Type is "OrderDelta"
        /// is dropped. Distinct collapses a node reached over several edges into one entry.
        /// </summary>
        public static IEnumerable<T> GetArticles<T>(this ISolutionGraph graph, ArticleContainer articleContainer,
            bool excludeOrderOnly = false)
            where T : Article
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }
            if (null == articleContainer)
            {
                throw new ArgumentNullException("articleContainer");
            }

            return graph.GetNodesFromOutgoingEdges(articleContainer)
                .Where(node => (node.Type == "Article" || node is Article)
                               && (node.Type != "OrderDelta") &&
                               !(excludeOrderOnly && SolutionGraphHelper.IsOrderOnly(node)))
                .OfType<T>()
                .Select(item => item)
                .Distinct();
        }

        /// <summary>
        /// Uses the typed GetNodesFromOutgoingEdges call instead of Type string tests. Unlike
        /// GetArticles, this method is not an extension method.
        /// </summary>
        public static IEnumerable<OrderDelta> GetOrderDeltas(ISolutionGraph graph, ArticleContainer articleContainer)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }
            if (null == articleContainer)
            {
                throw new ArgumentNullException("articleContainer");
            }

            return graph.GetNodesFromOutgoingEdges<OrderDelta>(articleContainer);
        }

        /// <summary>
        /// Only the delta is handed to Remove; no container is needed.
        /// </summary>
        public static void RemoveOrderDelta(ISolutionGraph solutionGraph, OrderDelta orderDelta)
        {
            if (solutionGraph == null)
            {
                throw new ArgumentNullException("solutionGraph");
            }
            if (null == orderDelta)
            {
                throw new ArgumentNullException("orderDelta");
            }

            solutionGraph.Remove(orderDelta);
        }
    }
}
