/*
 * Reports every article of a device that the inherited GetArticlesNotSuitableForConditions
 * returns, gathered into a single violation per device whose one involved object is a readable,
 * comma-separated list.
 */
using System.Globalization;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
    public class BaseEt200TemperatureModuleNotFittingRule : BaseTemperatureModuleNotFittingRule
    {
        protected override void OnDeviceSelected(Device device)
        {
            var elements = GetArticlesNotSuitableForConditions(device).ToList();

            if (!elements.Any()) return;

            // Example: two articles give "TextA (MlfbA), TextB (MlfbB)", with each text looked up
            // for the current culture.
            var involvedObject = string.Join(", ", elements.Select(article => GetArticleText(article) + " (" + article.Mlfb + ")"));

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] { involvedObject }
            });
        }

        private string GetArticleText(IArticle article)
        {
            return ProductService.GetArticleText(article.Mlfb, CultureInfo.CurrentCulture, null);
        }
    }
}
