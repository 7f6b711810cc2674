/*
 * Replaces every "{savedata}" placeholder with the saved-data string given at construction.
 */
using System;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification
{
    internal class SavedDataModifier : IHtmlModifier
    {
        private readonly string _savedData;

        public SavedDataModifier(string savedData)
        {
            _savedData = savedData;
        }

        public string Modify(string html)
        {
            // Unlike the other modifiers, a null value leaves "{savedata}" in place instead of
            // removing it.
            if(_savedData != null)
            {
                return html.Replace("{savedata}", _savedData);
            }
            return html;
        }
    }
}
