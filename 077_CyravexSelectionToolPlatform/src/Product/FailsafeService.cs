/*
 * Answers failsafe questions about an article by reading product properties through
 * IProductService. "IsFailsafe" is converted to a bool, and "SafetyIntegrityLevel" is checked as
 * text.
 */
using System.Globalization;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.Product
{
    public class FailsafeService : IFailsafeService
    {
        private readonly IProductService _productService;

        public FailsafeService(IProductService productService)
        {
            _productService = productService;
        }

        public bool IsFailsafe(string mlfb)
        {
            return _productService.GetArticlePropertyValue(mlfb, "IsFailsafe").AsBool();
        }

        public bool IsSil3(string mlfb)
        {
            // This is a substring test, so "SIL 3" and "up to SIL 3" both count.
            return _productService.GetArticlePropertyValue(mlfb, "SafetyIntegrityLevel")
                .AsString((CultureInfo)null).Contains("SIL 3");
        }
    }
}
