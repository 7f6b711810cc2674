/*
 * Narrows sequences of order numbers by dropping those the product service places in named article
 * groups or, in one case, links to a named device type. Each filter is deferred, so the service is
 * asked about a number only when the result is enumerated. Because of this, the filters can be
 * chained in any order and still give the same final set.
 */
using Cyravex.Business.SelectionTool.Services;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Specific
{
    public static class MlfbFilterHelper
    {
        public static IEnumerable<string> ExceptAsi(IProductService productService, IEnumerable<string> mlfbs)
        {
            // Keeps a number only when it is not in the group. An empty input gives an empty
            // result without any service call.
            return mlfbs.Where(mlfb => !productService.IsMemberOfArticleGroup(mlfb, "AsInterface"));
        }

        public static IEnumerable<string> ExceptForeignProduct(IProductService productService, IEnumerable<string> mlfbs)
        {
            return mlfbs.Where(mlfb => !productService.IsMemberOfArticleGroup(mlfb, "ForeignProduct"));
        }

        public static IEnumerable<string> ExceptMotorstarterBaseUnits(IProductService productService, IEnumerable<string> mlfbs)
        {
            return mlfbs.Where(mlfb => !productService.IsMemberOfArticleGroup(mlfb, "MotorStarterBaseUnit"));
        }

        public static IEnumerable<string> ExceptPseudoArticles(IProductService productService, IEnumerable<string> mlfbs)
        {
            return mlfbs.Where(mlfb => !productService.IsMemberOfArticleGroup(mlfb, "PseudoArticle"));
        }
        
        public static IEnumerable<string> ExceptBaseOn (IProductService productService, IEnumerable<string> mlfbs)
        {
            // This is an iterator rather than Where, but it behaves the same way: it is deferred,
            // and a number is dropped when it belongs to either of the two groups.
            foreach (var mlfb in mlfbs)
            {
                var isMlfbMemberOfSiplus = productService.IsMemberOfArticleGroup(mlfb, "Siplus");
                var isMlfbMemberOfInox = productService.IsMemberOfArticleGroup(mlfb, "Inox");
                if (!isMlfbMemberOfSiplus && !isMlfbMemberOfInox)
                {
                    yield return mlfb;
                }
            }
        }
        
        public static IEnumerable<string> ExceptSiplusRicArticles(IProductService productService, IEnumerable<string> mlfbs)
        {
            // All returns true for an empty list, so a number with no device types at all is kept.
            return mlfbs.Where(mlfb => productService
                .GetDeviceTypeIdsForArticle(mlfb)
                .All(deviceType => deviceType != "SiplusRic"));
        }
        
        public static IEnumerable<string> ExceptUnpublishedArticles(IProductService productService, IEnumerable<string> mlfbs)
        {
            return mlfbs.Where(mlfb => !productService
                .IsMemberOfArticleGroup(mlfb, "UnpublishedProduct "));
        }
    }
}
