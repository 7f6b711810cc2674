/*
 * Immutable configurator item for one control panel accessory, identified by its Mlfb. Title and
 * description come from a new ArticleText on each call, the subtitle is the raw Mlfb, and no
 * information URL is offered. None of these methods uses the culture argument.
 */
using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Data.ControlPanels
{
    internal sealed class ControlPanelConfiguratorArticle : CatalogConfiguratorItem
    {
        /// <summary>
        /// Min defaults to 0 and max to 999; the values are stored as given, with no range checks.
        /// </summary>
        public ControlPanelConfiguratorArticle(string mlfb, IAccessoryConfigurator configurator,
                                               int defaultValue, int min = 0, int max = 999)
        {
            Mlfb = mlfb;
            AccessoryConfigurator = configurator;
            DefaultValue          = defaultValue;
            Min                   = min;
            Max                   = max;
            // The image is keyed by the Mlfb property, so Mlfb must be assigned before this line.
            Graphic               = new CatalogItemImage(Mlfb, ImageTypes.ProductImage);
        }

        public override IAccessoryConfigurator AccessoryConfigurator { get; }

        public override int DefaultValue { get; }

        public override int Max { get; }

        public override int Min { get; }

        public string Mlfb { get; }
        public override string GetDescription(CultureInfo cultureInfo)
        {
            return new ArticleText(Mlfb).Description;
        }

        public override string GetInformationUrl(CultureInfo cultureInfo)
        {
            return null;
        }

        public override string GetSubTitle(CultureInfo cultureInfo)
        {
            return Mlfb;
        }

        public override string GetTitle(CultureInfo cultureInfo)
        {
            return new ArticleText(Mlfb).Name;
        }
    }
}
