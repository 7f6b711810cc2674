/*
 * Fallback configurator for unrecognised device types: it returns empty initial data, empty text
 * ids and empty HTML whatever KMAT is suggested.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific
{
    internal class EmptyConfigurator : IExternalConfigurator
    {
        public InitialData InitialData()
        {
            return new InitialData();
        }

        public TextIds TextIds => new TextIds();

        public string HtmlContent(string suggestedKmat) => string.Empty;

        /// <summary>
        /// Returns null rather than an empty result, so callers must check for null before using
        /// the outcome.
        /// </summary>
        public DtConfigurationResultArgument ProcessResult(string result) => null;
    }
}
