/*
 * Looks up the name and description of an mlfb in the current culture. It tries the product
 * service first, then this plugin's data providers, then the providers of the other loaded
 * plugins. Within one provider set, each provider is asked first with the mlfb alone, then again
 * with the graph articles that carry that mlfb, and the first non-null answer wins. Exceptions
 * from providers are logged as warnings and give a null result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using static Cyravex.Plugin.ArticleText;


namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    internal sealed class ArticleTranslator : ITranslator
    {
        private readonly List<PluginArticleDataProvider> _mainProviders;

        private readonly List<PluginArticleDataProvider> _secondaryProviders;

        private readonly ICultureProvider _cultureProvider;

        private readonly IReadOnlyGraph _graph;

        private readonly PluginLogger _logger;

        private readonly IProductService _productService;

        public ArticleTranslator(TstPlugin plugin,
            ICultureProvider cultureProvider,
            IReadOnlyGraph graph,
            IProductService productService,
            IPluginRepository pluginRepository)
        {
            _cultureProvider = cultureProvider;
            _graph = graph;
            _productService = productService;
            _mainProviders = plugin.GetArticleDataProviders().ToList();

            // Providers of every other loaded plugin are collected once, here; plugins loaded
            // after construction are not consulted.
            _secondaryProviders = pluginRepository.LoadedPlugins.Except(new[] { plugin }).SelectMany(p => p.GetArticleDataProviders()).ToList();

            _logger = LogManager.GetLogger($"{nameof(ArticleTranslator)}_{plugin.Id}");
        }

        /// <summary>
        /// This constructor leaves the secondary set empty, so lookups end after the given
        /// providers.
        /// </summary>
        public ArticleTranslator(IEnumerable<PluginArticleDataProvider> articleDataProviders,
            ICultureProvider cultureProvider,
            IReadOnlyGraph graph,
            IProductService productService)
        {
            _cultureProvider = cultureProvider;
            _graph = graph;
            _productService = productService;
            _mainProviders = articleDataProviders.ToList();
            _secondaryProviders = new List<PluginArticleDataProvider>();

            _logger = LogManager.GetLogger(nameof(ArticleTranslator));
        }

        public string Description(string mlfb)
        {
            var culture = _cultureProvider.GetCurrentCulture();

            var description = GetDescriptionFromTstData(mlfb, culture);

            // A description equal to the mlfb itself counts as missing, so the plugins are asked
            // instead.
            if (description != null && description != mlfb)
                return description;

            // Only plugin lookups are guarded; an exception from the product service call above
            // reaches the caller.
            try
            {
                description = GetDescriptionFromPlugins(mlfb, culture, _mainProviders);
                if (description != null)
                    return description;

                // Returns null when no provider in either set answers.
                return GetDescriptionFromPlugins(mlfb, culture, _secondaryProviders);
            }
            catch (Exception e)
            {
                _logger.Warn(e, "Exception in GetArticleText()");
                return null;
            }
        }

        public string Name(string mlfb)
        {
            var culture = _cultureProvider.GetCurrentCulture();
            var text = GetTextFromTstData(mlfb, culture);

            if (text != null)
                return text;

            try
            {
                text = GetTextFromPlugins(mlfb, culture, _mainProviders);
                if (text != null)
                    return text;

                return GetTextFromPlugins(mlfb, culture, _secondaryProviders);
            }
            catch (Exception e)
            {
                _logger.Warn(e, "Exception in GetArticleTextShort");
                return null;
            }

        }

        private string GetDescriptionFromTstData(string mlfb, CultureInfo culture)
        {
            return _productService.GetDescription(mlfb, culture);
        }

        private string GetTextFromTstData(string mlfb, CultureInfo culture)
        {
            var text = _productService.GetIdText(mlfb, culture);
            // Same rule as for descriptions: a text equal to the mlfb is turned into null so that
            // the plugins get asked.
            return text != mlfb ? text : null;
        }

        private string GetTextFromPlugins(string mlfb, CultureInfo culture, List<PluginArticleDataProvider> dataProviders)
        {
            // The query is lazy, so providers after the first non-null answer are never called.
            string text = dataProviders.Select(a => a.GetArticleTextShort(mlfb, culture)).FirstOrDefault(t => t != null);
            if (text != null)
                return text;

            // The graph is queried only when no provider answered from the mlfb alone; matching
            // uses exact, case-sensitive string equality.
            var articles = _graph.GetArticles().Where(art => art.Mlfb == mlfb).ToList();

            return dataProviders.Select(a => a.GetArticleTextShort(mlfb, culture, articles)).FirstOrDefault(t => t != null);

        }

        private string GetDescriptionFromPlugins(string mlfb, CultureInfo culture, List<PluginArticleDataProvider> dataProviders)
        {
            var description = dataProviders.Select(a => a.GetArticleText(mlfb, culture)).FirstOrDefault(t => t != null);
            if (description != null)
                return description;

            var articles = _graph.GetArticles().Where(art => art.Mlfb == mlfb).ToList();

            return dataProviders.Select(a => a.GetArticleText(mlfb, culture, articles)).FirstOrDefault(t => t != null);
        }
    }
}
