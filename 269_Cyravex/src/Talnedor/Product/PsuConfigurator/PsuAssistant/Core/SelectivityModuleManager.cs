/*
 * Chooses selectivity modules for a power supply article. The power supply's product line and
 * output current, and optionally the consumers' current draws, pick the first matching condition
 * from the primary list, falling back to the secondary list if none matches. The condition's type
 * then decides which article group is queried from the product service, and how each module's
 * channel count and per-channel current are compared with the condition's values. Possible modules
 * are the whole filtered set. Necessary modules are copies of the condition's default module, with
 * enough copies to give every consumer a channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core
{
    class SelectivityModuleManager : ISelectivityModuleManager
    {
        /// <summary>
        /// Searched first, and list order matters because the first condition that passes all
        /// filters wins.
        /// </summary>
        private readonly IEnumerable<SelectivityModuleCondition> _conditions;
        /// <summary>
        /// Consulted only when no condition in the primary list matches the same inputs.
        /// </summary>
        private readonly IEnumerable<SelectivityModuleCondition> _fallbackConditions;
        private readonly IProductService _productService;

        public SelectivityModuleManager(IEnumerable<SelectivityModuleCondition> conditions,
            IEnumerable<SelectivityModuleCondition> fallbackConditions, IProductService productService)
        {
            _conditions = conditions;
            _fallbackConditions = fallbackConditions;
            _productService = productService;
        }

        /// <summary>
        /// Rounds up so every consumer gets a channel: 5 consumers on 4-channel modules give
        /// ceil(1.25) = 2 modules. Zero consumers or zero channels yield 0 instead of dividing.
        /// </summary>
        private int CalculateNecessaryModuleCount(int channelCount, int consumerCount)
        {
            if(consumerCount == 0 || channelCount == 0)
            {
                return 0;
            }
            return (int) Math.Ceiling((double) consumerCount / channelCount);
        }

        private IEnumerable<SelectivityModuleCondition> FilterConditionsOnConsumerConsumptions(
            IEnumerable<SelectivityModuleCondition> conditions, IEnumerable<ValueWithUnit> currentConsumptions)
        {
            var consumptions = currentConsumptions != null ? currentConsumptions.ToList() : new List<ValueWithUnit>();

            // Only the smallest and largest draw are checked, so a condition must cover the whole
            // span of consumer currents; the null-ampere fallback only applies to an empty list,
            // which GetCondition never passes here.
            var minCurrent = consumptions.Min() ?? ValueWithUnit.CreateNull(Unit.Ampere);
            var maxCurrent = consumptions.Max() ?? ValueWithUnit.CreateNull(Unit.Ampere);

            return conditions.Where(condition => condition.IsInConsumerCurrentConsumptionRange(minCurrent, maxCurrent));
        }

        private IEnumerable<SelectivityModuleCondition> FilterConditionsOnConsumerCount(
            IEnumerable<SelectivityModuleCondition> conditions, int consumerCount)
        {
            return conditions.Where(condition => condition.IsInConsumerCountRange(consumerCount));
        }

        private IEnumerable<SelectivityModuleCondition> FilterConditionsOnPowerSupply(
            IEnumerable<SelectivityModuleCondition> conditions, ValueWithUnit powerSupplyOutputCurrent)
        {
            return conditions.Where(condition => condition.IsInPowerSupplyCurrentRange(powerSupplyOutputCurrent));
        }

        private IEnumerable<SelectivityModuleCondition> FilterConditionsOnProductLine(
            IEnumerable<SelectivityModuleCondition> conditions, string productLine)
        {
            // The first product line accepts only conditions targeted at it, the second also
            // accepts untargeted ones, and any other value, including a null line from
            // GetProductLine, accepts only untargeted conditions.
            switch(productLine)
            {
                case "SitopPsu8600":
                    return conditions.Where(condition => condition.TargetProductLine == productLine);
                case "SitopPsu6200":
                    return conditions.Where(condition =>
                        condition.TargetProductLine == productLine || string.IsNullOrEmpty(condition.TargetProductLine));
                default:
                    return conditions.Where(condition => string.IsNullOrEmpty(condition.TargetProductLine));
            }
        }

        /// <summary>
        /// Filters are chained lazily in the order supply current, consumer current span, consumer
        /// count, product line, and the first survivor or null is returned. Without consumptions
        /// the two consumer filters are skipped, so any condition matching the supply current and
        /// line qualifies.
        /// </summary>
        private SelectivityModuleCondition GetCondition(IEnumerable<SelectivityModuleCondition> sourceConditions,
            ValueWithUnit powerSupplyOutputCurrent, ICollection<ValueWithUnit> currentConsumptions, string productLine)
        {
            var conditions = FilterConditionsOnPowerSupply(sourceConditions, powerSupplyOutputCurrent);

            if(currentConsumptions.Any())
            {
                conditions = FilterConditionsOnConsumerConsumptions(conditions, currentConsumptions);
                conditions = FilterConditionsOnConsumerCount(conditions, currentConsumptions.Count);
            }

            conditions = FilterConditionsOnProductLine(conditions, productLine);

            return conditions.FirstOrDefault();
        }

        private SelectivityModuleCondition GetCondition(string powerSupply, IEnumerable<ValueWithUnit> currentConsumptions)
        {
            var productLine = GetProductLine(powerSupply);
            var outputCurrent = GetOutputCurrent(powerSupply);
            // Materialised once so that Any and Count in the inner overload see the same items.
            var consumptions = currentConsumptions != null ? currentConsumptions.ToList() : new List<ValueWithUnit>();

            // The fallback list is searched only when the primary list yields null.
            return GetCondition(_conditions, outputCurrent, consumptions, productLine)
                   ?? GetCondition(_fallbackConditions, outputCurrent, consumptions, productLine);
        }

        private ValueWithUnit GetOutputCurrent(string articleNumber)
        {
            return _productService.GetArticlePropertyValue(articleNumber, "OutputCurrent");
        }

        private ValueWithUnit GetOutputCurrentPerChannel(string articleNumber)
        {
            return _productService.GetArticlePropertyValue(articleNumber, "OutputCurrentPerChannel");
        }

        private ValueWithUnit GetOutputsCount(string articleNumber)
        {
            return _productService.GetArticlePropertyValue(articleNumber, "OutputsCount");
        }

        /// <summary>
        /// Null when the article has no device type id, which sends FilterConditionsOnProductLine
        /// to its default branch.
        /// </summary>
        private string GetProductLine(string powerSupply)
        {
            return _productService
                .GetDeviceTypeIdsForArticle(powerSupply, EditionsFilterMode.Use).FirstOrDefault();
        }

        /// <summary>
        /// Unlike the other queries, these extension modules pass when they have at most the
        /// condition's output count and at least its per-channel current, as IsSupported's LeftOpen
        /// and RightOpen cases define.
        /// </summary>
        private IEnumerable<ISelectivityModule> GetPsu8600SelectivityModules(ValueWithUnit selectivityOutputCurrent,
            ValueWithUnit selectivityOutputsCount)
        {
            return _productService
                .GetArticleGroupMembers(null, EditionsFilterMode.Use, "SitopPsu8600ExtensionModule")
                .Select(articleNumber => new SelectivityModule(articleNumber)
                                         {
                                             OutputCurrentPreChannel = GetOutputCurrentPerChannel(articleNumber),
                                             OutputsCount = GetOutputsCount(articleNumber),
                                         })
                .Where(article => IsSupported(
                    article.OutputsCount, selectivityOutputsCount, Boundary.LeftOpen))
                .Where(article => IsSupported(
                    article.OutputCurrentPreChannel, selectivityOutputCurrent, Boundary.RightOpen));
        }

        private IEnumerable<ISelectivityModule> GetPsu6200SelectivityModules(ValueWithUnit selectivityOutputCurrent,
            ValueWithUnit selectivityOutputCount)
        {
            // Restricted to one fixed article number from the group, which must then match the
            // condition's output count and current exactly.
            return _productService.GetArticleGroupMembers(null, EditionsFilterMode.Use, "SelectivityModule")
                .Where(article => article.Equals("6EP4437-7EB00-3CX0"))
                .Select(articleNumber => new SelectivityModule(articleNumber)
                                         {
                                             OutputCurrentPreChannel = GetOutputCurrentPerChannel(articleNumber),
                                             OutputsCount = GetOutputsCount(articleNumber)
                                         })
                .Where(
                    article =>
                        IsSupported(article.OutputsCount, selectivityOutputCount, Boundary.Closed))
                .Where(
                    article => IsSupported(
                        article.OutputCurrentPreChannel, selectivityOutputCurrent, Boundary.Closed));
        }

        /// <summary>
        /// The condition's runtime type picks the query: the two specialised condition types get
        /// their own queries, and any other type gets the generic exact-match query. A null
        /// condition gives an empty result.
        /// </summary>
        private IEnumerable<ISelectivityModule> GetSelectivityModules(SelectivityModuleCondition condition)
        {
            if(condition == null)
            {
                return Enumerable.Empty<ISelectivityModule>();
            }

            if(condition is Psu6200SelectivityModuleCondition)
            {
                return GetPsu6200SelectivityModules(condition.SelectivityOutputCurrent, condition.SelectivityOutputsCount);
            }
            
            if(condition is Psu8600SelectivityModuleCondition)
            {
                return GetPsu8600SelectivityModules(condition.SelectivityOutputCurrent, condition.SelectivityOutputsCount);
            }

            return GetSelectivityModules(condition.SelectivityOutputCurrent, condition.SelectivityOutputsCount);
        }

        private IEnumerable<ISelectivityModule> GetSelectivityModules(ValueWithUnit selectivityOutputCurrent,
            ValueWithUnit selectivityOutputsCount)
        {
            // Deferred: the product service is queried again each time the result is enumerated.
            var topLayerArticleGroupQuery = _productService
                .GetArticleGroupMembers(null, EditionsFilterMode.Use, "SelectivityModule")
                .Select(articleNumber => new SelectivityModule(articleNumber)
                                         {
                                             OutputCurrentPreChannel = GetOutputCurrentPerChannel(articleNumber),
                                             OutputsCount = GetOutputsCount(articleNumber)
                                         })
                .Where(
                    article =>
                        IsSupported(article.OutputsCount, selectivityOutputsCount, Boundary.Closed))
                .Where(article =>
                    IsSupported(article.OutputCurrentPreChannel, selectivityOutputCurrent, Boundary.Closed));

            return topLayerArticleGroupQuery;
        }

        /// <summary>
        /// Compares source against target: Closed needs equality, Open needs inequality, RightOpen
        /// needs source at least target, and LeftOpen needs source at most target. Any other enum
        /// value throws.
        /// </summary>
        private bool IsSupported(ValueWithUnit source, ValueWithUnit target, Boundary boundary)
        {
            switch(boundary)
            {
                case Boundary.Open:
                    return source.CompareTo(target) != 0;
                case Boundary.Closed:
                    return source.CompareTo(target) == 0;
                case Boundary.RightOpen:
                    return source.CompareTo(target) >= 0;
                case Boundary.LeftOpen:
                    return source.CompareTo(target) <= 0;
                default:
                    throw new ArgumentOutOfRangeException("boundary", boundary, "Unsupported value of boundary");
            }
        }
        
        /// <summary>
        /// Returns a deferred query, so a caller that enumerates it twice queries the product
        /// service twice.
        /// </summary>
        public IEnumerable<ISelectivityModule> GetPossibleSelectivityModules(string powerSupply,
            IEnumerable<ValueWithUnit> currentConsumptions)
        {
            var condition = GetCondition(powerSupply, currentConsumptions);
            return GetSelectivityModules(condition);
        }

        public bool HasPossibleSelectivityModules(string powerSupply)
        {
            // An empty consumption list skips the consumer filters, so this asks whether any
            // module fits the supply alone; Any stops at the first hit.
            return GetPossibleSelectivityModules(powerSupply, new List<ValueWithUnit>()).Any();
        }

        public IEnumerable<ISelectivityModule> GetNecessarySelectivityModules(string powerSupply,
            IEnumerable<ValueWithUnit> currentConsumptions)
        {
            // Materialised once so the condition lookup and the module count use the same
            // consumers.
            var consumptions = currentConsumptions != null ? currentConsumptions.ToList() : new List<ValueWithUnit>();
            var condition = GetCondition(powerSupply, consumptions);

            if(condition == null)
            {
                return Enumerable.Empty<ISelectivityModule>();
            }

            // The default module must also be among the modules the condition allows, otherwise
            // nothing is returned.
            var defaultModule = GetSelectivityModules(condition).ToList().FirstOrDefault(
                item => item.ArticleNumber == condition.DefaultSelectivityModule);

            if(defaultModule == null)
            {
                return Enumerable.Empty<ISelectivityModule>();
            }

            // With 3 consumers and a default module of 2 outputs this yields 2; with no consumers
            // it yields 0 and the result is empty.
            var moduleCount = CalculateNecessaryModuleCount(defaultModule.OutputsCount.AsInt(), consumptions.Count);
            var result = new List<ISelectivityModule>();

            for(var i = 0; i < moduleCount; i++)
            {
                // Each entry is a separate instance that shares the default module's article
                // number and values.
                var module = new SelectivityModule(defaultModule.ArticleNumber)
                             {
                                 OutputCurrentPreChannel = defaultModule.OutputCurrentPreChannel,
                                 OutputsCount = defaultModule.OutputsCount
                             };

                result.Add(module);
            }

            return result;
        }
    }
}
