// Missing class of the safety-evaluation plug-in (written from Plugin.cs and 049's PluginArticleDataProvider): article texts and maker of the devices in the safety-value libraries.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Providers
{
    /// <summary>
    /// Tells the host the name and maker of an article whose order number a loaded safety-value
    /// library (VDMA file) lists. The libraries carry no pictures and no networks.
    /// </summary>
    public class ArticleDataProvider : PluginArticleDataProvider
    {
        /// <summary>
        /// Set by the plug-in once its libraries are loaded; until then no article is known.
        /// </summary>
        public IVdmaCollection VdmaCollection { get; set; }

        public override object GetArticleGraphic(string mlfb, CultureInfo culture) => null;

        public override object GetArticleGraphic(string mlfb, CultureInfo culture, IEnumerable<IReadOnlyArticle> articles) => null;

        public override string GetArticleText(string mlfb, CultureInfo culture)
        {
            var (vdma, useCase) = Find(mlfb);
            return useCase == null ? null : vdma.LocalizeText(useCase.NameKey, culture);
        }

        public override string GetArticleText(string mlfb, CultureInfo culture, IEnumerable<IReadOnlyArticle> articles) => GetArticleText(mlfb, culture);

        public override string GetArticleTextShort(string mlfb, CultureInfo culture) => GetArticleText(mlfb, culture);

        public override string GetArticleTextShort(string mlfb, CultureInfo culture, IEnumerable<IReadOnlyArticle> articles) => GetArticleText(mlfb, culture);

        public override object GetArticleThumbnailGraphic(string mlfb, CultureInfo culture) => null;

        public override object GetArticleThumbnailGraphic(string mlfb, CultureInfo culture, IEnumerable<IReadOnlyArticle> articles) => null;

        /// <summary>
        /// The maker named in the header of the library that lists the order number.
        /// </summary>
        public override MakerInfo GetMakerInfo(string mlfb)
        {
            var (vdma, useCase) = Find(mlfb);
            return useCase == null ? null : new MakerInfo(vdma.Info.Name, vdma.Info.Url);
        }

        public override IEnumerable<NetworkInfo> GetNetworkInfos(IReadOnlyArticle article) => Enumerable.Empty<NetworkInfo>();

        public override IEnumerable<NetworkInterfaceDefinition> GetNetworkInterfaceDefinitions() => Enumerable.Empty<NetworkInterfaceDefinition>();

        private (IVdma vdma, UseCase useCase) Find(string mlfb)
        {
            if (VdmaCollection == null || string.IsNullOrEmpty(mlfb))
                return (null, null);

            foreach (var vdma in VdmaCollection.Where(v => v != null))
            {
                var useCase = vdma.UseCases.FirstOrDefault(u => u.PartNumber == mlfb);
                if (useCase != null)
                    return (vdma, useCase);
            }

            return (null, null);
        }
    }
}
