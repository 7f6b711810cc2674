/*
 * Lists every route between two articles through the network as an ordered article list. It uses a
 * recursive depth-first search that backtracks over the shared _currentArticlePath stack and
 * _visitedPorts set. The port constructor resolves both ports to their articles and reuses the
 * article overload. DepthSearchArticles is an ordinary method that returns a built list, so the
 * whole search runs inside the constructor; enumeration only prepends the start article to each
 * route found.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Collections;

namespace Cyravex.Business.SelectionTool.Specific.Network
{
    internal class NetworkRingIterator:BaseNetworkIterator,IEnumerable<IList<Article>>
    {
        private readonly IEnumerable<IList<Article>> _enumerable;
        private readonly HashSet<Port> _visitedPorts = new HashSet<Port>();
        /// <summary>
        /// Articles on the route being explored, newest on top; every push must be matched by a pop
        /// for the search to backtrack correctly.
        /// </summary>
        private readonly Stack<Article> _currentArticlePath = new Stack<Article>();

        internal NetworkRingIterator(Article startArticle, Article endArticle, ISolutionGraph solutionGraph, NetworkExplorer networkExplorer, Func<Article, bool> articleFilter, Func<NetworkInterface, bool> networkInterfaceFilter) : base(networkExplorer, articleFilter, networkInterfaceFilter)
        {
            _enumerable = RingsFromTo(startArticle, endArticle, solutionGraph);
        }

        internal NetworkRingIterator(Port startPort, Port endPort, ISolutionGraph solutionGraph, NetworkExplorer networkExplorer, Func<Article, bool> articleFilter, Func<NetworkInterface, bool> networkInterfaceFilter) : base(networkExplorer, articleFilter, networkInterfaceFilter)
        {
            _enumerable = RingsFromTo(startPort, endPort, solutionGraph);
        }

        private IEnumerable<IList<Article>> RingsFromTo(Article startArticle, Article endArticle, ISolutionGraph solutionGraph)
        {
            return DepthSearchArticles(startArticle, endArticle, solutionGraph).Select(l => startArticle.Yield().Concat(l).ToList());
        }

        private IEnumerable<IList<Article>> RingsFromTo(Port startPort, Port endPort, ISolutionGraph solutionGraph)
        {
            var startArticle = ArticleOfPort(startPort, solutionGraph);
            var endArticle = ArticleOfPort(endPort, solutionGraph);

            return RingsFromTo(startArticle, endArticle, solutionGraph);
        }

        private IEnumerable<IList<Article>> DepthSearchArticles(Article currentArticle, Article endArticle, ISolutionGraph solutionGraph)
        {
            // The Count check lets a search whose start and end are the same article leave it
            // first. Example: with start and end A and stack A,B,C, reversing gives A,B,C,
            // skipping A gives B,C, appending A gives B,C,A, and RingsFromTo then yields A,B,C,A.
            if (currentArticle == endArticle && _currentArticlePath.Count > 0)
            {
                var result = _currentArticlePath.Reverse().Skip(1).Concat(endArticle.Yield()).ToList().Yield();
                return result;
            }

            // Reaching an article already on the route would loop, so that branch yields nothing.
            if (_currentArticlePath.Contains(currentArticle))
            {
                return Enumerable.Empty<IList<Article>>();
            }

            _currentArticlePath.Push(currentArticle);
            // Only unvisited ports whose interfaces pass the filter are followed, both on this
            // article and on the far side of each connection.
            var ports = PortsOfArticle(currentArticle, solutionGraph).Where(p => IsNotFiltered(p, _visitedPorts, solutionGraph)).SelectMany(p => ConnectedPorts(solutionGraph, p)).Where(p => IsNotFiltered(p, _visitedPorts, solutionGraph)).ToList();
            var results = new List<IList<Article>>();
           
            foreach (Port port in ports)
            {
                var article = ArticleOfPort(port, solutionGraph);
                var articlesOfPort = RelevantArticlesOfPort(port, solutionGraph).Except(article.Yield()).ToList();
                // The port stays marked only while its branch is explored and is removed
                // afterwards, so other routes may still pass through it.
                _visitedPorts.Add(port);

                if (ArticleFilter(article))
                    results.AddRange(DepthSearchArticles(article, endArticle, solutionGraph));
               // The other articles on the port are searched with the port's own article pushed on
               // the route ahead of them.
               _currentArticlePath.Push(article);
                results.AddRange(articlesOfPort.SelectMany(article => DepthSearchArticles(article, endArticle, solutionGraph)));

               _currentArticlePath.Pop();
                _visitedPorts.Remove(port);
           
            }
          
            _currentArticlePath.Pop();
            return results;
        }

        /// <summary>
        /// True only when the port's network interface passes the filter and the port is not in the
        /// given visited set.
        /// </summary>
        private bool IsNotFiltered(Port port, ICollection<Port> visitedPorts, ISolutionGraph solutionGraph)
        {
            var networkInterface = Model.Network.NetworkHelper.GetNetworkInterface(solutionGraph, port);
            var matchesNetworkInferfaceFilter = NetworkInterfaceFilter(networkInterface);
            var isNotVisited = !visitedPorts.Contains(port);

            return matchesNetworkInferfaceFilter && isNotVisited;
        }

        public IEnumerator<IList<Article>> GetEnumerator()
        {
            return _enumerable.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
            => GetEnumerator();
    }
}
