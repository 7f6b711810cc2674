/*
 * A catalog group holding exactly one article, whose identifier is the localized text of a program
 * text key rather than a value read from JSON. The group title is localized the same way and
 * ignores the culture argument.
 */
using System.Globalization;
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data
{
    internal class OtherGrouping : CatalogGrouping
    {
        public override IEnumerable<Catalog> GetItems()
        {
            yield return GetArticle(new ProgramText("Sinumerik.Panels.DummyPanel").Text);
        }

        public override string GetTitle(CultureInfo cultureInfo) => new ProgramText("Sinumerik.Panels.OthersGroup").Text;

        private PanelConfiguratorArticle GetArticle(string mlfb) => new(mlfb,
            new PanelAccessoriesConfigurator(), 1, 1, 1);
    }
}
