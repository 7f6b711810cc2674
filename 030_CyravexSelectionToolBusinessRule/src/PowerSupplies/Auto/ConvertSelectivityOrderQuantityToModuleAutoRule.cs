/*
 * Splits an ordered selectivity module that has a quantity above one into separate module nodes,
 * using two phases. OnDeviceSelected only counts, for each such article, the extra copies needed
 * (quantity minus one). It stores the counts in a ConvertSelectivityModules value inside a
 * RuleConstraint in WhenResults. Then reads these values back and sets each article's quantity to
 * 1. It adds that many copies built from the article as a prototype, and replaces the device
 * sub-graph when anything was added.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.PowerSupplies.ValueObjects;

namespace Cyravex.SelectionTool.Business.Rules.PowerSupplies.Auto
{
    public class ConvertSelectivityOrderQuantityToModuleAutoRule : BaseDeviceAutoRule
    {
        public ConvertSelectivityOrderQuantityToModuleAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if (null == deviceGraph)
            {
                return;
            }

            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var articlesWithOrder =
                device.GetArticlesAllWithOrderOnly<Article>(deviceGraph)
                    .Where(Dc24VoltNetworkHelper.IsSelectivityModule);

            var createModules = new Dictionary<Article, int>();

            foreach (var article in articlesWithOrder)
            {
                // A quantity of 0 or 1 already matches one node, so nothing is recorded.
                if (article.ProposedOrderQuantity <= 1)
                {
                    continue;
                }

                // For example, quantity 3 gives 2 extra copies; with the original set to 1 later,
                // the device ends with 3 nodes.
                var modules = article.ProposedOrderQuantity - 1;
                // If the sequence yields an article that is already a key, its extra counts are
                // added together.
                if (createModules.ContainsKey(article))
                {
                    createModules[article] += modules;
                    continue;
                }

                createModules.Add(article, modules);
            }

            // Without any article to convert, no constraint is recorded, so Then finds nothing for
            // this device.
            if (!createModules.Any())
            {
                return;
            }

            var value = new ConvertSelectivityModules(deviceGraph, device, createModules);
            WhenResults.Add(new RuleConstraint(value, this));
        }

        public override void Then()
        {
            base.Then();

            var whenResults = GetWhenResultObjects<ConvertSelectivityModules>();

            foreach (var createModulesObject in whenResults)
            {
                var createdModules = false;
                foreach (var createModule in createModulesObject.CreateModules)
                {
                    if (createModule.Value == 0)
                    {
                        continue;
                    }

                    // The quantity is reset before the copies are created from this article as a
                    // prototype.
                    createModule.Key.ProposedOrderQuantity = 1;
                    AddSelectivityModules(createModule, SolutionGraph, createModulesObject.Device);
                    createdModules = true;
                }

                if (createdModules)
                {
                    // The sub-graph is replaced only if at least one article of this device
                    // produced copies.
                    RuleHelper.ReplaceDeviceSubGraph(createModulesObject.DeviceGraph, createModulesObject.Device, this, SolutionGraph, FactLocator);
                }
            }

            // Erledigte Marker setzen
            MarkAsDone<ConvertSelectivityOrderQuantityToModuleAutoRule>();
        }

        private void AddSelectivityModules(KeyValuePair<Article, int> createModule, ISolutionGraph solutionGraph, Device device)
        {
            for (var i = 0; i < createModule.Value; i++)
            {
                var article = createModule.Key;
                var factory = new SolutionGraphFactory();
                // Only Accessory and Module types are supported; any other type throws, which ends
                // Then before MarkAsDone runs.
                Article? prototype = article.Type switch
                {
                    "Accessory" => factory.CreateNodeFromPrototype(article) as Accessory,
                    "Module" => factory.CreateNodeFromPrototype(article) as Module,
                    _ => throw new ArgumentOutOfRangeException(nameof(Type), article.Type, "Unsupported article type.")
                };

                device.Add(prototype, solutionGraph);
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // This filters on ProductType, not DeviceTypeId: power-supply product types except
            // SitopPsu8600 and PowerSupply.
            return IterateDevices(d =>
                "SitopPsu8600" != d.ProductType && "PowerSupply" != d.ProductType &&
                DeviceTypes.PowerSupplies.GetAll().Contains(d.ProductType));
        }
    }
}
