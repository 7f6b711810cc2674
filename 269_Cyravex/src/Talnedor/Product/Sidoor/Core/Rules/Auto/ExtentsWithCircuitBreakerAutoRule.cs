/*
 * Adds missing mandatory accessories to Sidoor modules. For each selected device, OnDeviceSelected
 * reads each rack-plugged module's MandatoryAccessory property. When no direct sub-article already
 * has that Mlfb, it records the module and the accessory Mlfb in a MandatoryAccessories object
 * wrapped as a RuleConstraint. Then reads those objects back, creates and attaches the articles in
 * the shared solution graph, replaces the device subgraph and marks the rule done.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Talnedor.Product.Sidoor.Core.Rules.ValueObjects;

namespace Cyravex.Talnedor.Product.Sidoor.Core.Rules.Auto
{
    public class ExtentsWithCircuitBreakerAutoRule : BaseDeviceAutoRule
    {
        public ExtentsWithCircuitBreakerAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            var pluggedArticles = device.GetArticlesPluggedInRacks<Module>(deviceGraph);
            // The dictionary is keyed by module, so each module gets at most one accessory; Add
            // would throw if the same module appeared twice among the plugged articles.
            var assignments = new Dictionary<Module, string>();

            foreach (var module in pluggedArticles)
            {
                var mandatoryAccessory = ProductService.GetArticlePropertyValue(module.Mlfb, "MandatoryAccessory").AsString();

                // Example: a module whose MandatoryAccessory is A and whose sub-articles are B and
                // C is recorded, while a module that already carries A is skipped, so it is not
                // given a second one.
                if (!string.IsNullOrEmpty(mandatoryAccessory) && !module.GetSubArticlesDirect<Article>(deviceGraph).Any(a => a.Mlfb == mandatoryAccessory))
                {
                    assignments.Add(module, mandatoryAccessory);
                }
            }

            if (!assignments.Any())
            {
                return;
            }

            var once = new MandatoryAccessories(assignments, device, deviceGraph);
            WhenResults.Add(new RuleConstraint(once, this));
        }

        public override void Then()
        {
            base.Then();
           
            foreach (var action in GetWhenResultObjects<MandatoryAccessories>())
            {
                if(action.Assignments.Any())
                {
                    foreach(var entry in action.Assignments)
                    {
                        var article = SolutionProductHelper.CreateArticle(entry.Value, ProductService, "Sidoor");
                        // The articles go into SolutionGraph, although the modules were found
                        // through action.DeviceGraph; ReplaceDeviceSubGraph runs once per device,
                        // after all of that device's additions.
                        entry.Key.Add(article, SolutionGraph);
                    }

                    RuleHelper.ReplaceDeviceSubGraph(action.DeviceGraph, action.Device, this, SolutionGraph, FactLocator);
                }
            }

            MarkAsDone<ExtentsWithCircuitBreakerAutoRule>();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return this.IterateDevices(d => "Sidoor" == d.DeviceTypeId);
        }
    }
}
