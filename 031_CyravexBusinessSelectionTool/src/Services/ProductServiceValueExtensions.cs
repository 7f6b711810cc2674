using System;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// An article property value of the product service, converted as the caller asks
    /// (<c>ProductService.GetArticlePropertyValue(mlfb, "IsFailsafe", p => (bool?)p.AsBool())</c>).
    /// </summary>
    public static class ProductServiceValueExtensions
    {
        public static T GetArticlePropertyValue<T>(this IProductService productService, string id, string propertyKey, Func<ValueWithUnit, T> convert)
        {
            return convert(productService.GetArticlePropertyValue(id, propertyKey));
        }
    }
}
