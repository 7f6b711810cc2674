/*
 * Works out which accessory articles fit a module MLFB by walking the product definition graph.
 * For each accessory-matrix container it takes one value name from the container, keeps the module
 * mappings whose regex matches the MLFB, and gathers the accessory mappings attached under that
 * name. The MLFB regexes of those accessory mappings are joined into one regex. That regex then
 * either hides option values whose article fails it or filters the type-A articles. Nothing is
 * cached, so each call walks the graph again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.AccessoryMatrix;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Graph;
using Cyravex.XGraph;


namespace Cyravex.Business.ProductDefinition.Helper
{
    public static class AccessoryMatrixHelper
    {
        /// <summary>
        /// Client-specific special logic! We once had the issue, that some OptionValues are removed by the BusinessModule during <see cref="BusinessPostprocessor"/> processing.
        /// Therefore, we hide there the accessory values after the post processor has cleared the DefaultVisible
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="articleOption"></param>
        /// <param name="moduleMlfb"></param>
        public static void FilterAccessories(IProductDefinitionGraph graph, ArticleOption articleOption, string moduleMlfb)
        {
            Regex accessoryRegex = GetCombinedAccessoryRegex(graph, moduleMlfb);
            if (accessoryRegex == null)
                return;
            // Where is lazy and runs inside the foreach. Only values that fail the match are
            // touched, and passing values are never set visible again. With no accessory mappings
            // the regex is "^$", so every value whose article MLFB is not empty gets hidden.
            IEnumerable<ArticleOptionValue> invalidArticleOptionValues = articleOption.Edges.Select(e => e.Target).OfType<ArticleOptionValue>()
                .Where(articleOptionValue => !MatchesMlfb(accessoryRegex, articleOptionValue));
            foreach (ArticleOptionValue articleOptionValue in invalidArticleOptionValues)
            {
                articleOptionValue.DefaultVisible = false;
            }
        }

        /// <summary>
        /// This is an iterator, so no graph access happens until the caller enumerates it. If a
        /// matrix has no name, the null name is passed on unchanged.
        /// </summary>
        private static IEnumerable<ArticleMapping> GetAccessoryMappings(IProductDefinitionGraph graph, string moduleMlfb)
        {
            IEnumerable<ArticleMappingContainer> accessoryMatrices = graph.GetAllMappingContainers(ArticleMappingContainerType.AccessoryMatrix);
            foreach (ArticleMappingContainer matrix in accessoryMatrices)
            {
                string associatedValueName = GetAssociatedValueName(matrix);
                IEnumerable<ArticleMapping> accessoryMappings = GetAccessoryMappings(graph, moduleMlfb, matrix, associatedValueName);
                foreach (ArticleMapping accessoryMapping in accessoryMappings)
                {
                    yield return accessoryMapping;
                }
            }
        }

        public static IEnumerable<ArticleMapping> GetAccessoryMappings(IProductDefinitionGraph graph, string moduleMlfb, ArticleMappingContainer matrix, string associatedValueName)
        {
            // mapping sollte eindeutig sein
            return graph.GetAllModuleMappingsForContainer(matrix).Where(mapping =>
            {
                // Each module mapping's regex is built again on every call and ignores case.
                // Unless it is anchored, it matches anywhere in the MLFB. Distinct drops accessory
                // mappings that are reached through several module mappings.
                return new Regex(mapping.MlfbRegex, RegexOptions.IgnoreCase).IsMatch(moduleMlfb);
            }).SelectMany(m => graph.GetAttachedAccessoryMappings(m, associatedValueName)).Distinct();
        }

        public static IEnumerable<Article> GetAllowedAccessories(IProductDefinitionGraph graph, string mlfb)
        {
            // The filter on ArticleTypes.A runs first. With no mappings, the "^$" fallback lets
            // through only an article with an empty MLFB.
            IEnumerable<Article> accessoryArticles = graph.GetArticles().Where(a => a.ArticleType == ArticleTypes.A);
            Regex combinedAccessoryRegex = GetCombinedAccessoryRegex(graph, mlfb);
            return accessoryArticles.Where(a => combinedAccessoryRegex.IsMatch(a.Mlfb));
        }

        private static string GetAssociatedValueName(ArticleMappingContainer matrix)
        {
            // The name is the first value of the first OptionList reached over a composition edge.
            // It is null when there is no such list, its value list is null, or the list is empty.
            OptionList accessoryLabelList = matrix.GetOutgoingEdges(AggregationType.Composition).Select(e => e.Target).OfType<OptionList>().FirstOrDefault();
            if (accessoryLabelList == null)
                return null;
            List<OptionValue> listValues = accessoryLabelList.Value.ListValue;
            if (listValues == null)
                return null;
            return listValues.FirstOrDefault()?.Name;
        }

        public static Regex GetCombinedAccessoryRegex(IProductDefinitionGraph graph, string moduleMlfb)
        {
            IEnumerable<ArticleMapping> accessoryMappings = GetAccessoryMappings(graph, moduleMlfb);
            return GetCombinedAccessoryRegex(accessoryMappings);
        }

        public static Regex GetCombinedAccessoryRegex(IEnumerable<ArticleMapping> accessoryMappings)
        {
            // if there are no accessories the resulting regex should not be allowed to be null, but should match nothing
            IEnumerable<string> combinedRegexParts = accessoryMappings.Select(b => b.MlfbRegex).DefaultIfEmpty("^$");
            return new Regex(string.Join("|", combinedRegexParts));
        }

        public static bool MatchesMlfb(Regex regex, ArticleOptionValue articleOptionValue)
        {
            // First throws if no edge of the option value leads to an Article.
            var article = articleOptionValue.Edges.Select(e => e.Target).OfType<Article>().First();
            return regex.IsMatch(article.Mlfb);
        }
    }
}
