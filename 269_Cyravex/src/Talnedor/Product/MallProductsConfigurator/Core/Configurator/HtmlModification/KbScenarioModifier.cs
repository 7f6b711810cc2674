/*
 * Replaces every "{kbScenario}" placeholder with the scenario string given at construction; a null
 * value removes the placeholders, and a null input throws.
 */
using System;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification
{
    internal class KbScenarioModifier : IHtmlModifier
    {
        private readonly string _kbScenario;

        public KbScenarioModifier(string kbScenario)
        {
            _kbScenario = kbScenario;
        }

        public string Modify(string html)
        {
            return html.Replace("{kbScenario}", _kbScenario);
        }
    }
}
