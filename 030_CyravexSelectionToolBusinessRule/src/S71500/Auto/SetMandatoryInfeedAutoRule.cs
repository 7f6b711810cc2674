/*
 * Keeps the InfeedBySeparateDc24VoltPowerSupply property of each article under an S7_1500 device
 * in line with the 24 V calculation service. The property is set to true when a separate infeed is
 * mandatory and removed when one is not even optional; optional articles are left alone. When runs
 * after SetArticlePropertiesAutoRule, and OnDeviceSelected records each graph. Then updates the
 * articles and replaces the device subgraph only if a property really changed.
 */
using System.Linq;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S71500.Auto
{
    public class SetMandatoryInfeedAutoRule : BaseDeviceAutoRule
    {
        /// <summary>
        /// The locator is asked for the service again on every access to this property.
        /// </summary>
        private IDc24VoltCalculationService Dc24VoltCalculationService => CalculationServiceLocator.GetDc24VoltCalculationService(ProductService);

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // The base handling runs before the graph is recorded as a when-result.
            base.OnDeviceSelected(deviceGraph);
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        } 

        public override void Then()
        {
            base.Then();
            foreach (ISolutionGraph solutionGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                // Tracks whether any SetProperty or RemoveProperty call reported a change. With
                // |=, one true result is enough to keep it true.
                var changed = false;
                var device = GetDevice(solutionGraph);

                if (null == device) throw new RuleException(this, "No Device in DeviceGraph.");

                // Both lists are materialized so the Contains checks in the loop below do not
                // re-run the service queries for each article.
                var articlesWithMandatorySeparateInfeed = Dc24VoltCalculationService.GetArticlesWithMandatorySeparateInfeed(solutionGraph, device).ToList();
                var articlesWithOptionalSeparateInfeed = Dc24VoltCalculationService.GetArticlesWithOptionalSeparateInfeed(solutionGraph, device).ToList();

                foreach (var article in solutionGraph.GetChildren<Article>(device))
                {
                    // Mandatory takes precedence, so an article in both lists still gets true. An
                    // article that is only in the optional list keeps whatever value it has.
                    if (articlesWithMandatorySeparateInfeed.Contains(article))
                    {
                        // Set to separate Infeed.
                        // this Property should only be 'true' or null. Since this affects the reporting.
                        changed |=
                            article.SetProperty("InfeedBySeparateDc24VoltPowerSupply", bool.TrueString, true);
                    }
                    else if (!articlesWithOptionalSeparateInfeed.Contains(article))
                    {
                        // Not even optionally an Infeed
                        changed |= article.RemoveProperty("InfeedBySeparateDc24VoltPowerSupply");
                    }
                }

                // Without a change, the subgraph is not replaced for this device.
                if (changed)
                    RuleHelper.ReplaceDeviceSubGraph(solutionGraph, device, this, SolutionGraph,FactLocator);
            }
        }

        public override bool When()
        {
            if (!base.When()) return false;
            if (!IsDone<SetArticlePropertiesAutoRule>()) return false; // violation candidates are fixed by SetArticlePropertiesAutoRule
        
            // The result of IterateDevices is ignored. When therefore returns true whenever the
            // checks above pass, even if no S7_1500 device exists.
            IterateDevices(d => d.DeviceTypeId == "S7_1500");
                    
            // The rule is marked done inside When, before Then runs.
            MarkAsDone<SetMandatoryInfeedAutoRule>();
            return true;
        }
    }
}
