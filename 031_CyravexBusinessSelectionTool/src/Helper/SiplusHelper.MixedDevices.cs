// Missing from the first commit: the devices that mix SIPLUS and standard SIMATIC articles (277's AML export warns about them).
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Helper
{
    public static partial class SiplusHelper
    {
        /// <summary>
        /// The devices of the graph whose ordered articles hold both a "Siplus" article and one outside that group.
        /// </summary>
        public static IList<Device> GetSiplusSimaticMixedDevices(ISolutionGraph solutionGraph, IProductService productService)
        {
            return solutionGraph.GetIdentifiables<Device>()
                .Where(device =>
                {
                    var siplus = device.GetArticlesAllWithOrderOnly<Article>(solutionGraph)
                        .Select(article => productService.IsMemberOfArticleGroup(article.Mlfb, "Siplus"))
                        .ToList();
                    return siplus.Contains(true) && siplus.Contains(false);
                })
                .ToList();
        }
    }
}
