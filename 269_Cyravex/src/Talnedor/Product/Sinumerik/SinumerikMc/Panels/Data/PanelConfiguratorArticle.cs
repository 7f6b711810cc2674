/*
 * A catalog entry for one article identified by its mlfb, carrying a count value with default, min
 * and max bounds. Title and description come from ArticleText for that mlfb, and the subtitle is
 * the mlfb itself.
 */
using System.Globalization;
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data
{
    class PanelConfiguratorArticle : CatalogConfiguratorItem
    {
        private const int MaxValue = 999;

        /// <summary>
        /// Used for rows from the accessory JSON: it chains with a null accessory configurator and
        /// only then sets IsCheckBox.
        /// </summary>
        public PanelConfiguratorArticle(string mlfb, int defaultValue, int min, int max, bool isCheckBox)
            : this(mlfb, null, defaultValue, min, max)
        {
            IsCheckBox = isCheckBox;
        }

        /// <summary>
        /// Omitting min and max gives the range 0 to MaxValue, that is 0 to 999.
        /// </summary>
        public PanelConfiguratorArticle(
            string mlfb,
            IAccessoryConfigurator accessoryConfigurator,
            int defaultValue,
            int min = 0,
            int max = MaxValue
        )
        {
            Mlfb = mlfb;
            AccessoryConfigurator = accessoryConfigurator;
            DefaultValue = defaultValue;
            // Value starts equal to the default; an article built with 1, 1, 1 starts at 1.
            Value = defaultValue;
            Min = min;
            Max = max;
        }

        public override IAccessoryConfigurator AccessoryConfigurator { get; }
        public override int? Value { get; set; }
        public override int DefaultValue { get; }
        public override int Max { get; }
        public override int Min { get; }
        public string Mlfb { get; }

        public override string GetDescription(CultureInfo cultureInfo) => new ArticleText(Mlfb).Description;
        public override string GetInformationUrl(CultureInfo cultureInfo) => null;
        public override string GetSubTitle(CultureInfo cultureInfo) => Mlfb;
        public override string GetTitle(CultureInfo cultureInfo) => new ArticleText(Mlfb).Name;
    }
}
