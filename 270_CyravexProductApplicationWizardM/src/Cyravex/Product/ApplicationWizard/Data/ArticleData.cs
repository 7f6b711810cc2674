/*
 * Supplies placeholder article data for the wizard plugin. The text lookups without an article
 * list build strings from the article number and the culture, and every overload that takes an
 * article list returns null. Graphics and maker info are null, and both network queries yield
 * empty sequences.
 */
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Plugin;

namespace Cyravex.Product.ApplicationWizard.Data
{
    internal class ArticleData : PluginArticleDataProvider
    {
        public override object? GetArticleGraphic(string mlfb, CultureInfo culture)
        {
            return null;
        }

        public override object? GetArticleGraphic(string mlfb, CultureInfo culture, IEnumerable<IReadOnlyArticle> articles)
        {
            return null;
        }

        public override string GetArticleText(string mlfb, CultureInfo culture)
        {
            // For example, mlfb "A1" with a German culture gives "A1_text_de". The short form
            // below uses "_short_" instead.
            return mlfb + "_text_" + culture.TwoLetterISOLanguageName;
        }

        public override string GetArticleText(string mlfb, CultureInfo culture, IEnumerable<IReadOnlyArticle> articles)
        {
            return null;
        }

        public override string GetArticleTextShort(string mlfb, CultureInfo culture)
        {
            return mlfb + "_short_" + culture.TwoLetterISOLanguageName;
        }

        public override string GetArticleTextShort(string mlfb, CultureInfo culture, IEnumerable<IReadOnlyArticle> articles)
        {
            return null;
        }

        public override object? GetArticleThumbnailGraphic(string mlfb, CultureInfo culture)
        {
            return null;
        }

        public override object? GetArticleThumbnailGraphic(string mlfb, CultureInfo culture, IEnumerable<IReadOnlyArticle> articles)
        {
            return null;
        }

        public override MakerInfo? GetMakerInfo(string mlfb)
        {
            return null;
        }

        public override IEnumerable<NetworkInfo> GetNetworkInfos(IReadOnlyArticle article)
        {
            // yield break makes this an iterator that returns an empty sequence rather than null,
            // so callers can enumerate it directly.
            yield break;
        }

        public override IEnumerable<NetworkInterfaceDefinition> GetNetworkInterfaceDefinitions()
        {
            yield break;
        }
    }
}
