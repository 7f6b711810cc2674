/*
 * Yields, in input order, each mlfb whose article property value, read as a string from the
 * product service, satisfies the caller's predicate.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Cyravex.Business.SelectionTool.Services
{
    public class ProductHelper
    {
        /// <summary>
        /// Runs lazily as an iterator, so the product service is queried only while the result is
        /// enumerated, once per mlfb on every enumeration.
        /// </summary>
        public static IEnumerable<string> FilterArticles(IProductService productService, IEnumerable<string> mlfbs, string propertyKey, System.Func<string, bool> predicate)
        {
            foreach (var mlfb in mlfbs)
            {
                var property = productService.GetArticlePropertyValue(mlfb, propertyKey);
                if (predicate(property.AsString((CultureInfo)null, false)))
                {
                    yield return mlfb;
                }
            }
        }
    }
}
