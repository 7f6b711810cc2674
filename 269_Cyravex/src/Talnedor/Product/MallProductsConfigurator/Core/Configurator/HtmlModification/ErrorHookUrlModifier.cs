/*
 * Replaces every "{errorHookUrl}" placeholder with the given URL; a null URL removes the
 * placeholders, and null HTML throws.
 */
using System;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification
{
    internal class ErrorHookUrlModifier : IHtmlModifier
    {
        private readonly string _url;

        public ErrorHookUrlModifier(string url)
        {
            _url = url;
        }

        public string Modify(string html)
        {
            return html.Replace("{errorHookUrl}", _url);
        }
    }
}
