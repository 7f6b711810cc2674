/*
 * Replaces the Mlfb of each article in the graph with the mapped value whenever its current Mlfb
 * is a key of the given map.
 */
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Services.GraphRepairer
{
    /// <summary>
    /// Performs the replacement of Mlfb numbers when the pseudo Mlfb exchange occurs.
    /// </summary>
    internal class PseudoMlfbsExchangeAction : RepairAction
    {
        private readonly IReadOnlyDictionary<string, string> _mlfbsExchange;
        private readonly ISolutionGraph _solutionGraph;

        public PseudoMlfbsExchangeAction(IReadOnlyDictionary<string, string> mlfbsExchange, ISolutionGraph solutionGraph)
        {
            _mlfbsExchange = mlfbsExchange;
            _solutionGraph = solutionGraph;
        }

        protected override void RepairInternal()
        {
            // An empty map skips enumerating the graph's articles.
            if (!_mlfbsExchange.Any())
            {
                return;
            }

            var articles = _solutionGraph.GetIdentifiables<Article>();

            foreach (var article in articles)
            {
                // Each article is looked up only once, so mappings do not chain: given A to B and
                // B to C, an article with A ends up with B, not C.
                if (_mlfbsExchange.ContainsKey(article.Mlfb))
                {
                    article.Mlfb = _mlfbsExchange[article.Mlfb];
                }
            }
        }
    }
}
