/*
 * Replaces every "{hookUrl}" placeholder with the given URL; the match is case-sensitive, and a
 * null URL removes the placeholders.
 */
using System;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification
{
    internal class HookUrlModifier : IHtmlModifier
    {
        private readonly string _url;

        public HookUrlModifier(string url)
        {
            _url = url;
        }

        public string Modify(string html)
        {
            return html.Replace("{hookUrl}", _url);
        }
    }
}
