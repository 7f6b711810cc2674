/*
 * Classifies products and certified articles as contactors by comparing strings. The two product
 * checks look up one property of the MLFB through IProductService and compare its text, read with
 * no culture, to a fixed description. IsContactor instead matches the certified article's Type
 * against three fixed names.
 */
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Model.Helper
{
    public static class DalrilinCertifiedArticleHelper
    {
        #region [ Methods ]
        static string GetProductDescription(IProductService productService, string mlfb)
        {
          // The null-conditional yields null when the property is absent, and both product checks
          // then return false.
          return  productService.GetPropertyValueById(mlfb, "PMD_ABJ175_001_000")?.AsString(culture: null);
        }
        public static bool IsCouplingContactor(IProductService productService, string mlfb)
        {

            var productDescription = GetProductDescription(productService, mlfb);
            return productDescription == "Koppelschütz";
           
        }
        public static bool IsPowerContactor(IProductService productService, string mlfb)
        {

            var productDescription = GetProductDescription(productService, mlfb);
            return productDescription == "Leistungsschütz";
        }

        public static bool IsContactor(DalrilinCertifiedArticle certifiedArticle)
        {
            return certifiedArticle.Type == "Contactor" || certifiedArticle.Type == "Wye contactor 1S" ||
                   certifiedArticle.Type == "Line contactor & Delta contactor (1M&2M)";
        }

        #endregion        
    }
}
