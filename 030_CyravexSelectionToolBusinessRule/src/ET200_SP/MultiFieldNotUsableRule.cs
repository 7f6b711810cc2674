/*
 * Reports an error when plugged modules cannot be used at all with the device's multi-field
 * interface module. All offenders are bundled into one violation per device, as a single text
 * listing them.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using Cyravex.Shared;
using DeviceExtensions = Cyravex.Business.SelectionTool.Model.Extensions.DeviceExtensions;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class MultiFieldNotUsableRule : MultiFieldUsableBaseRule
    {
        public MultiFieldNotUsableRule()
        {
            RuleType = "Error";
        }

        protected override void CreateViolations(Device device,
            IArticle multiFieldIm,
            List<IArticle> violatingArticles)
        {
            // The text opens with a line break, followed by one line per article with its id text
            // in the current culture and its Mlfb in parentheses. Two offenders give a break plus
            // two lines.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine();

            foreach (IArticle article in violatingArticles)
                sb.AppendLine(
                    $"{ProductService.GetIdText(article.Mlfb, CultureInfo.CurrentCulture)}({article.Mlfb})");

            // Unlike the limited-usable rule, which adds one violation per article, this adds
            // exactly one violation whose third involved object is the built list.
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                InvolvedObjects = new object[] { multiFieldIm, multiFieldIm.Mlfb, sb.ToString() },
                Rule = this
            });
        }

        protected override IEnumerable<IArticle>
            ArticlesInViolation(IArticle multiFieldIm, IEnumerable<IArticle> pluggedArticles) =>
            CompatibilityChecker.GetArticlesMultiFieldNotUsableWith(multiFieldIm, pluggedArticles);
    }
}
