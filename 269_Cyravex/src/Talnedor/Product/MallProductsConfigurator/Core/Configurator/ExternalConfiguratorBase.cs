// ExternalConfiguratorBase: the common part of the web configurators (page from the base HTML, articles, result).
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Result;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.ValueObjects;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator
{
    /// <summary>
    /// A configurator for one device: it lists the device's articles and start variants, builds the page from the
    /// family's base HTML through the default modifiers, and hands the configurator's response to its result
    /// processor, which creates the device's articles.
    /// </summary>
    internal abstract class ExternalConfiguratorBase : IExternalConfigurator
    {
        private readonly IResultProcessor _resultProcessor;

        protected ExternalConfiguratorBase(
            Device device,
            IArticleProvider articleProvider,
            ExternalConfiguratorConnectionInfo connectionInfo,
            IDefaultHtmlModifierFactory modifiers,
            IResultProcessor resultProcessor)
        {
            Device = device;
            ArticleProvider = articleProvider;
            ConnectionInfo = connectionInfo ?? ExternalConfiguratorConnectionInfo.Empty;
            Modifiers = modifiers;
            _resultProcessor = resultProcessor;
        }

        public abstract TextIds TextIds { get; }

        protected Device Device { get; }

        protected IArticleProvider ArticleProvider { get; }

        protected ExternalConfiguratorConnectionInfo ConnectionInfo { get; }

        protected IDefaultHtmlModifierFactory Modifiers { get; }

        /// <summary>
        /// The Kmats the user can start a configuration with.
        /// </summary>
        protected abstract IEnumerable<ConfiguratorVariant> Variants { get; }

        /// <summary>
        /// The page with the placeholders that the modifiers fill.
        /// </summary>
        protected abstract string BaseHtml { get; }

        /// <summary>
        /// True when the configurator already stored its state on the device (see CreateOrUpdateMallProductsArticleCommand).
        /// </summary>
        protected bool IsPreviouslyConfigured => !string.IsNullOrEmpty(SavedData);

        private string SavedData => Device.GetProperty(DeviceProperties.Keys.SavedDatePropertyName)?.ToString();

        public virtual InitialData InitialData()
        {
            return new InitialData
            {
                Articles = ArticleProvider.GetArticles(Device).ToList(),
                Variants = Variants
                    .Select(variant => variant.IsPrimaryVariant ? variant : variant with { IsPrimaryVariant = IsConfiguredVariant(variant.Kmat) })
                    .ToList()
            };
        }

        public string HtmlContent(string suggestedKmat)
        {
            return ModifyHtmlContent(BaseHtml ?? string.Empty, suggestedKmat);
        }

        public DtConfigurationResultArgument ProcessResult(string result)
        {
            return _resultProcessor.ProcessResult(result, Device);
        }

        /// <summary>
        /// Fills the placeholders every configurator page shares.
        /// </summary>
        protected virtual string ModifyHtmlContent(string htmlContent, string kmat)
        {
            var modifiers = new[]
            {
                Modifiers.KmatModifier(kmat),
                Modifiers.MallRegionModifier(),
                Modifiers.LanguageModifier(),
                Modifiers.BaseUrlModifier(ConnectionInfo.ConfiguratorBaseUrl),
                Modifiers.HookUrlModifier(ConnectionInfo.HookUrl),
                Modifiers.ErrorHookUrlModifier(ConnectionInfo.ErrorHookUrl),
                Modifiers.SavedDataModifier(SavedData)
            };

            return modifiers.Aggregate(htmlContent, (html, modifier) => modifier.Modify(html));
        }

        /// <summary>
        /// Whether the device is configured as the given Kmat (the Kmat the configurator stored on it).
        /// </summary>
        protected virtual bool IsConfiguredVariant(string kmat)
        {
            return IsPreviouslyConfigured && Device.GetProperty(DeviceProperties.Keys.KmatPropertyName)?.ToString() == kmat;
        }
    }
}
