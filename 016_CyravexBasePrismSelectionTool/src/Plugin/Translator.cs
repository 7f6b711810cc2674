/*
 * Provides two implementations of the plugin ITranslatorFactory that build article texts and
 * localized program texts. Both build ProgramText objects from the same locale services and differ
 * only in how article texts are translated. TranslatorFactory creates an ArticleTranslator from
 * the plugin and plugin repository and caches it. TranslatorFactoryCloud builds one from article
 * data providers on every ForArticle call. Only the first factory can be rebound to another graph
 * through ForLocalGraph.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
	internal class TranslatorFactory : Cyravex.Plugin.ITranslatorFactory
	{
		private readonly ICultureProvider _culture;
		private readonly ILocaleAppComponent _localeAppComponent;
		private readonly ILocaleTextService _localeText;
		private readonly IPluginTextProvider _pluginTextProvider;
		private readonly Cyravex.Plugin.TstPlugin _plugin;
		private readonly IProductService _product;
		/// <summary>
		/// Built on the first ForArticle call and reused afterwards. The translator captures
		/// _graph, so a factory for another graph needs its own cache, which ForLocalGraph gets by
		/// constructing a new factory.
		/// </summary>
		private ArticleTranslator? _articleTranslator;
		private readonly Cyravex.Plugin.IReadOnlyGraph? _graph;
		private readonly IPluginRepository _pluginRepository;

		public TranslatorFactory(Cyravex.Plugin.TstPlugin plugin, ICultureProvider culture, IProductService product, ILocaleAppComponent localeAppComponent, ILocaleTextService localeText, IPluginTextProvider pluginTextProvider, Cyravex.Plugin.IReadOnlyGraph? graph, IPluginRepository pluginRepository)
		{
			_graph = graph;
			_pluginRepository = pluginRepository;
			_plugin = plugin;
			_culture = culture;
			_product = product;
			_localeAppComponent = localeAppComponent;
			_localeText = localeText;
			_pluginTextProvider = pluginTextProvider;
		}

		public Cyravex.Plugin.ArticleText ForArticle(string mlfb)
		{
			// A factory built without a plugin cannot translate articles and throws
			// InvalidOperationException instead.
			if (_plugin == null)
			{
				throw new InvalidOperationException("Use overload with plugin guid for TST cloud.");
			}

			// _graph may be null here; the ! operator only suppresses the nullable check and does
			// not guard against null.
			_articleTranslator ??= new ArticleTranslator(_plugin, _culture, _graph!, _product, _pluginRepository);

			return new Cyravex.Plugin.ArticleText(mlfb, _articleTranslator, _localeAppComponent);
		}

		public Cyravex.Plugin.IProgramText ForText(string id, Cyravex.Plugin.ProgramTextEffect effect, params object[] args)
		{
			return new Cyravex.Plugin.ProgramText(_localeAppComponent, _localeText, _pluginTextProvider, id, effect, args);
		}

		/// <summary>
		/// The overloads without an effect or without arguments pass ProgramTextEffect.None or an
		/// empty array, so all three build the same kind of ProgramText.
		/// </summary>
		public Cyravex.Plugin.IProgramText ForText(string id, params object[] args)
		{
			return new Cyravex.Plugin.ProgramText(_localeAppComponent, _localeText, _pluginTextProvider, id, Cyravex.Plugin.ProgramTextEffect.None, args);
		}

		public Cyravex.Plugin.IProgramText ForText(string id, Cyravex.Plugin.ProgramTextEffect effect)
		{
			return new Cyravex.Plugin.ProgramText(_localeAppComponent, _localeText, _pluginTextProvider, id, effect, Array.Empty<object>());
		}

		public Cyravex.Plugin.ITranslatorFactory ForLocalGraph(Cyravex.Plugin.IReadOnlyGraph graph)
		{
			// Copies every dependency except the graph; the new instance starts without a cached
			// article translator.
			return new TranslatorFactory(_plugin, _culture, _product, _localeAppComponent, _localeText, _pluginTextProvider, graph, _pluginRepository);
		}
	}

	internal class TranslatorFactoryCloud : Cyravex.Plugin.ITranslatorFactory
	{
		private readonly IEnumerable<Cyravex.Plugin.PluginArticleDataProvider> _articleDataProviders;
		private readonly ICultureProvider _culture;
		private readonly Cyravex.Plugin.IReadOnlyGraph? _graph;
		private readonly IProductService _product;
		private readonly ILocaleAppComponent _localeAppComponent;
		private readonly ILocaleTextService _localeText;
		private readonly IPluginTextProvider _pluginTextProvider;

		public TranslatorFactoryCloud(ICultureProvider culture, IProductService product, ILocaleAppComponent localeAppComponent, ILocaleTextService localeText, IPluginTextProvider pluginTextProvider, Cyravex.Plugin.IReadOnlyGraph? graph, IEnumerable<PluginArticleDataProvider> articleDataProviders)
		{
			_graph = graph;
			_articleDataProviders = articleDataProviders;
			_culture = culture;
			_product = product;
			_localeAppComponent = localeAppComponent;
			_localeText = localeText;
			_pluginTextProvider = pluginTextProvider;
		}

		public Cyravex.Plugin.ArticleText ForArticle(string mlfb)
		{
			// No caching: each call builds a fresh translator from the article data providers and
			// the graph.
			var articleTranslator = new ArticleTranslator(_articleDataProviders, _culture, _graph!, _product);

			return new Cyravex.Plugin.ArticleText(mlfb, articleTranslator, _localeAppComponent);
		}

		public Cyravex.Plugin.IProgramText ForText(string id, Cyravex.Plugin.ProgramTextEffect effect, params object[] args)
		{
			return new Cyravex.Plugin.ProgramText(_localeAppComponent, _localeText, _pluginTextProvider, id, effect, args);
		}

		public Cyravex.Plugin.IProgramText ForText(string id, params object[] args)
		{
			return new Cyravex.Plugin.ProgramText(_localeAppComponent, _localeText, _pluginTextProvider, id, Cyravex.Plugin.ProgramTextEffect.None, args);
		}

		public Cyravex.Plugin.IProgramText ForText(string id, Cyravex.Plugin.ProgramTextEffect effect)
		{
			return new Cyravex.Plugin.ProgramText(_localeAppComponent, _localeText, _pluginTextProvider, id, effect, Array.Empty<object>());
		}

		public Cyravex.Plugin.ITranslatorFactory ForLocalGraph(Cyravex.Plugin.IReadOnlyGraph graph)
		{
			// Cloud factories cannot be rebound to a local graph; this always throws
			// NotSupportedException.
			throw new NotSupportedException();
		}
	}
}
