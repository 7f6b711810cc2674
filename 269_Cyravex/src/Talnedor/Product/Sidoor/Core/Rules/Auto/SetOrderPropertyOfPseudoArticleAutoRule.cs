/*
 * Auto rule that clears the order flag on pseudo articles of devices whose type is Sidoor.
 * OnDeviceSelected records the device's pseudo articles that still have IsOrder set. Then clears
 * the flag on each of them, writes the device subgraph back into the solution graph and marks the
 * rule done.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Talnedor.Product.Sidoor.Core.Rules.ValueObjects;

namespace Cyravex.Talnedor.Product.Sidoor.Core.Rules.Auto
{
    public class SetOrderPropertyOfPseudoArticleAutoRule : BaseDeviceAutoRule
    {
        public SetOrderPropertyOfPseudoArticleAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // ToList fixes the matching set once, so the Any check and the stored result see the
            // same articles.
            var pseudoArticles = device.GetArticlesAll<Article>(deviceGraph)
                .Where(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "PseudoArticle"))
                .Where(article => article.IsOrder)
                .ToList();

            // No result is recorded for a device with nothing to change, so Then does no work for
            // it.
            if (!pseudoArticles.Any())
            {
                return;
            }

            var whenResultObject = new PseudoArticleOrderChange(pseudoArticles, device, deviceGraph);
            WhenResults.Add(new RuleConstraint(whenResultObject, this));
        }

        public override void Then()
        {
            base.Then();

            foreach (var whenResultObject in GetWhenResultObjects<PseudoArticleOrderChange>())
            {
                var changed = false;
                foreach (var pseudoArticle in whenResultObject.ArticlesToChange)
                {
                    pseudoArticle.IsOrder = false;
                    changed = true;
                }

                // The device subgraph is written back only when at least one flag was cleared.
                if (changed)
                {
                    RuleHelper.ReplaceDeviceSubGraph(whenResultObject.DeviceGraph, whenResultObject.Device, this,
                        SolutionGraph, FactLocator);
                }
            }

            MarkAsDone<SetOrderPropertyOfPseudoArticleAutoRule>();
        }

        public override bool When()
        {
            return base.When() &&
                   IterateDevices(d => "Sidoor" == d.DeviceTypeId);
        }
    }
}
