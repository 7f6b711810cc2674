/*
 * Builds the list of product statuses to show for a graph, merging the invalid statuses from
 * MlfbHelper with statuses reported by the plugins. Statuses not marked Unknown pass through
 * unchanged. For each Unknown status, the plugin statuses with the same OriginalMlfb are checked
 * in a fixed order. A Replaced one is returned in its place. If instead an Active one exists, the
 * entry is dropped from the output. Failing both, a Delete one is returned, and with no match the
 * original status is kept. The method is an iterator, so the lookups and plugin call run only when
 * enumeration begins, and again on each new enumeration.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using System.Linq;

namespace Cyravex.SelectionTool.Program.Modules.MlfbConverter
{
    internal class ProductStatusExtractor
    {
        private readonly IPluginRepository _pluginRepository;
        private readonly IProductService _productService;

        public ProductStatusExtractor(IProductService productService, IPluginRepository pluginRepository)
        {
            this._productService = productService;
            this._pluginRepository = pluginRepository;
        }

        public IEnumerable<ProductStatus> ExtractProductStatuses(ISolutionGraph graph)
        {
            var unvalidMlfbs= MlfbHelper.GetInvalidMlfbs(graph, this._productService).ToList();

            var unknownMlfbStatesInUnvalidMlfbs = unvalidMlfbs.Where(p => p.Unknown).ToList();

            // The original MLFB strings of the Unknown statuses, held in a set so the article
            // filter below is a fast lookup.
            var unknownMlfbs = new HashSet<string>(unknownMlfbStatesInUnvalidMlfbs.Select(p=>p.OriginalMlfb));

            // Only articles whose Mlfb is among the unknown ones are handed to the plugins.
            var unknowArticles = graph.GetIdentifiables<Article>().Where(a=> unknownMlfbs.Contains(a.Mlfb));

            // Materialised once, so the FirstOrDefault searches in the loop do not call the
            // plugins again.
            var pluginProductStates = _pluginRepository.GetInvalidMlfbs(graph, unknowArticles).ToList();

            foreach (var substituteProductState in unvalidMlfbs)
            {
                if (!substituteProductState.Unknown)
                {
                    yield return substituteProductState;
                    continue;
                }

                // Replaced takes priority over Active and Delete when a plugin reports several
                // states for the same MLFB.
                var replaceTypeState = pluginProductStates.FirstOrDefault(state => state.OriginalMlfb == substituteProductState.OriginalMlfb && state.Replaced);

                if (replaceTypeState != null)
                {
                    yield return replaceTypeState;
                    continue;
                }

                var limitReplaceTypeState =
                    pluginProductStates.FirstOrDefault(
                        state => state.OriginalMlfb == substituteProductState.OriginalMlfb && state.Active);

                // An Active plugin state removes the entry entirely, so that MLFB never appears as
                // a dialog row.
                if (limitReplaceTypeState is not null)
                    continue;

                var dropTypeState = pluginProductStates.FirstOrDefault(state => state.OriginalMlfb == substituteProductState.OriginalMlfb && state.Delete);

                if (dropTypeState is not null)
                {
                    yield return dropTypeState;
                    continue;
                }

                // No plugin state matched, so the Unknown status from MlfbHelper is kept as it is.
                yield return substituteProductState;
            }
        }
    }
}
