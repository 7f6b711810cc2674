/*
 * Gives S7-1500 software controllers that have no article yet a module for the catalog article
 * flagged PreferedByPlantConfiguration. OnDeviceSelected records (deviceGraph, device) pairs as
 * when results. Then unpacks each pair, creates the module, adds it to the device in the global
 * solution graph and calls RuleHelper.ReplaceDeviceSubGraph. SetIpcPackageMlfb later works only on
 * devices that already have an article, which is what this rule adds.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Microsoft.Practices.Unity;

namespace Cyravex.SelectionTool.Business.Rules.S71500_Software_Controller.Auto
{
    public class CreateArticleAutoRule : BaseDeviceAutoRule
    {
        public CreateArticleAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (device == null)
            {
                return;
            }
            // Devices for which GetArticlesAllWithOrderOnly already returns any article are
            // skipped, so only empty controllers get a module.
            if (device.GetArticlesAllWithOrderOnly<Article>(deviceGraph).Any())
            {
                return;
            }
            WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device }, this));
        }

        public override void Then()
        {
            base.Then();
            var results = GetWhenResultObjects<object[]>();
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            foreach (var whenResult in results)
            {
                // Each result must be the two-element array built in OnDeviceSelected: the graph
                // at index 0 and the device at index 1. Anything else is ignored.
                if (whenResult.Length == 2)
                {
                    var deviceGraph = whenResult[0] as ISolutionGraph;
                    var device = whenResult[1] as Device;
                    if (deviceGraph != null && device != null) 
                    {
                        //IPC-MLFBs of the appropriate type (failsafe or not) are set in the Rule SetIpcPackageMlfb
                        var articlePreferedByPlantConfiguration = ProductService.GetArticlesForDeviceType("S7_1500_Software_Controller")
                            .FirstOrDefault(article =>
                            { 
                                var preferedByPlantConfigurationValue = ProductService.GetArticlePropertyValue(article, "PreferedByPlantConfiguration");
                                // A missing property value means the article is not preferred.
                                // Otherwise AsBool decides. The first article that passes wins.
                                return preferedByPlantConfigurationValue != null && preferedByPlantConfigurationValue.AsBool();
                            });

                        // FirstOrDefault over the article identifiers yields null when no article
                        // is flagged. In that case the device is left without a module.
                        if (!string.IsNullOrEmpty(articlePreferedByPlantConfiguration)) 
                        {
                            var module = SolutionFactory.CreateModule(articlePreferedByPlantConfiguration);
                            // The new module takes its IsOrder flag from the device.
                            module.IsOrder = device.IsOrder;
                            
                            device.Add(module, solutionGraph);
                            // After the module is added to the global graph, the device's subgraph
                            // is replaced through RuleHelper with the same graph and FactLocator.
                            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
                        }

                    }
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            var result = IterateDevices(d => "S7_1500_Software_Controller" == d.DeviceTypeId);
            // The pass fact is inserted whether or not any device matched. This lets the
            // completion rule proceed even when there is no software controller.
            FactLocator.Insert(new RulePassedFact<CreateArticleAutoRule>(), this);
            return result;
        }
    }
}
