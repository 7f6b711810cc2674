/*
 * Replaces every "{kmat}" placeholder with the value given at construction; a null value removes
 * the placeholders entirely.
 */
using System;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification
{
    internal class KmatModifier : IHtmlModifier
    {
        private readonly string _kmat;

        public KmatModifier(string kmat)
        {
            _kmat = kmat;
        }

        public string Modify(string html)
        {
            return html.Replace("{kmat}", _kmat);
        }
    }
}
