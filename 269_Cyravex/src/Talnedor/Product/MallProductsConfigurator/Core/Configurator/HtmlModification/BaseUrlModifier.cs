/*
 * Replaces every "{baseUrl}" placeholder in the given HTML with the URL from construction; a null
 * URL removes the placeholders, and null HTML throws.
 */
using System;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification
{
    internal class BaseUrlModifier : IHtmlModifier
    {
        private readonly string _baseUrl;

        public BaseUrlModifier(string baseUrl)
        {
            _baseUrl = baseUrl;
        }

        public string Modify(string html)
        {
            return html.Replace("{baseUrl}", _baseUrl);
        }
    }
}
