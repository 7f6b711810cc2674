/*
 * Replaces every "{region}" placeholder with the mall region from the commercial service, looked
 * up on each Modify call.
 */
using Cyravex.Business.SelectionTool.Services;
using System;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification
{
    internal class MallRegionModifier : IHtmlModifier
    {
        private readonly ICommercialService _commercialService;

        public MallRegionModifier(ICommercialService commercialService)
        {
            _commercialService = commercialService;
        }

        public string Modify(string html)
        {
            var region = _commercialService.GetMallRegion();
            // A null or empty region falls back to "WW", so the placeholder is never replaced by
            // an empty string.
            if (string.IsNullOrEmpty(region))
            {
                region = "WW";
            }

            return html.Replace("{region}", region);
        }
    }
}
