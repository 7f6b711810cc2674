/*
 * Narrows the catalogue of power-supply articles to those that can feed the configured load, then
 * writes two lists into the model. The filtered list goes into the available-power-supplies
 * option. The unfiltered list, headed by the fixed "TST_0000012" entry, goes into the
 * selected-power-supply option. A DC 24 V article is dropped when its output current is below the
 * total consumption plus reserve, or below 10 A when any assigned consumer draws more than 3 A.
 * Only the default assistant mode also drops every non-24 V article; in other modes non-24 V
 * articles pass every filter.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.PowerSupplies
{
    internal class SetPowerSupplies : TriggeredAction
    {
        private readonly ServiceWrapper _serviceWrapper;
        /// <summary>
        /// Output current a DC 24 V article needs once any consumer exceeds
        /// CurrentLimitForConsumers.
        /// </summary>
        private static readonly ValueWithUnit MinimumCurrentForConsumersWithMoreThan3A = ValueWithUnit.Create(10, Unit.Ampere);
        /// <summary>
        /// Strict threshold: a consumer at exactly 3 A does not raise the requirement to 10 A.
        /// </summary>
        private static readonly ValueWithUnit CurrentLimitForConsumers = ValueWithUnit.Create(3, Unit.Ampere);
        private readonly IProductService _productService;

        public SetPowerSupplies(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
            _serviceWrapper = serviceWrapper;
            _productService = serviceWrapper.ProductService;
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Redundancy.RedundancyRequested";
                yield return "TotalConsumptionPlusReserve";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var minCurrent = StructureHelper.GetTotalConsumptionPlusReserveOption(model).Value;

            // Materialised once because it is enumerated again for the selectable list, and each
            // filter pass queries the product service.
            var availablePowerSupplies = GetPowerSupplies().ToList();

            var filteredPowerSupplies = FilterPowerSupplies(availablePowerSupplies, model, minCurrent).ToList();
            filteredPowerSupplies = filteredPowerSupplies.Where(FilterBy24Volt).ToList();
            // Repeats the 10 A rule using GetCurrentConsumptionOption instead of
            // GetConsumerCurrentConsumption; an article must pass both checks.
            filteredPowerSupplies = filteredPowerSupplies.Where(x => FilterByConsumers(x, model)).ToList();

            var availablePowerSuppliesOption = StructureHelper.GetAvailablePowerSupplyOption(model);
            SetAvailableValuesAndSelectValue(availablePowerSuppliesOption, filteredPowerSupplies);

            var selectedPowerSupplyOption = StructureHelper.GetSelectedPowerSupplyOption(model);
            // This list is not filtered: the fixed entry comes first, then every visible article
            // in non-Siplus-first order.
            SetAvailableValuesAndSelectValue(selectedPowerSupplyOption, "TST_0000012".Yield().Concat(availablePowerSupplies));
        }

        private bool FilterByConsumers(string psuMlfb, IGraph model)
        {
            // Drops an article only when some consumer exceeds 3 A and the article is DC 24 V with
            // under 10 A output. Example: with a 5 A consumer, a 24 V article rated 5 A is dropped
            // and one rated 20 A is kept.
            return !OneConsumerOver3A(model) || (PsuHasAtLeast10A(psuMlfb) || !IsDc24V(psuMlfb));
        }

        private bool OneConsumerOver3A(IGraph model)
        {
            return CurrentConsumptions(model).Any(x => x > 3.As(Unit.Ampere));
        }

        private IEnumerable<ValueWithUnit> CurrentConsumptions(IGraph model)
        {
            var consumerOptions = StructureHelper.GetAllAssignToPsuConsumers(model);
            var currentOptions = consumerOptions.Select((UserSelectionConfiguratorListElement consumerOption) => StructureHelper.GetCurrentConsumptionOption(model, consumerOption));
            return currentOptions.Select(x => x.Value.As(Unit.Ampere));
        }

        private bool PsuHasAtLeast10A(string mlfb)
        {
            return ServiceWrapper.ProductService.GetArticlePropertyValue(mlfb, "OutputCurrent") >= 10.As(Unit.Ampere);
        }

        private bool FilterBy24Volt(string psuMlfb)
        {
            return _serviceWrapper.AssistantMode != AssistantMode.Default || IsDc24V(psuMlfb);
        }

        private bool IsDc24V(string psuMlfb)
        {
            return _serviceWrapper.Dc24VoltCalculationService.IsDc24VPowerSupply(psuMlfb);
        }

        private IEnumerable<string> FilterPowerSupplies(IEnumerable<string> powerSupplies, IGraph model, double minCurrent)
        {
            var consumers = StructureHelper.GetAllAssignToPsuConsumers(model).ToList();
            if (OneConsumerExceedsCurrentConsumption(model, consumers, CurrentLimitForConsumers))
            {
                // The Where is lazy, so this condition and the total-current condition below both
                // apply when the result is enumerated.
                powerSupplies = powerSupplies.Where(powerSupply => HasSufficientCurrentSupply(powerSupply, MinimumCurrentForConsumersWithMoreThan3A) || !IsDc24V(powerSupply));
            }

            var current = ValueWithUnit.Create(minCurrent, Unit.Ampere);

            // Example: a total plus reserve of 7.5 keeps 24 V articles rated at least 7.5 A;
            // non-24 V articles always pass this step.
            return powerSupplies.Where(powerSupply => HasSufficientCurrentSupply(powerSupply, current) || !IsDc24V(powerSupply));
        }

        private IEnumerable<string> GetPowerSupplies()
        {
            // OrderBy on a bool is stable and puts non-Siplus articles (false) first, keeping
            // catalogue order within each group.
            return DeviceTypes.PowerSupplies.All.SelectMany(productLine => _productService.GetArticlesForDeviceType(productLine))
                              .Where(IsNotHidden)
                              .OrderBy(deviceMlfb => _productService.IsMemberOfArticleGroup(deviceMlfb, "Siplus"));
        }

        private bool IsNotHidden(string mlfb)
        {
            return !_productService.GetArticlePropertyValue(mlfb, "HideInProductSearch").IsTruthy();
        }

        private bool HasSufficientCurrentSupply(string articleNumber, ValueWithUnit minCurrent)
        {
            return _productService.GetArticlePropertyValue(articleNumber, "OutputCurrent") >= minCurrent;
        }

        private bool OneConsumerExceedsCurrentConsumption(IGraph model, IEnumerable<UserSelectionConfiguratorListElement> consumers, ValueWithUnit maxCurrent)
        {
            return consumers
                   .Select(consumer => StructureHelper.GetConsumerCurrentConsumption(model, consumer))
                   .Any(consumerCurrent => consumerCurrent > maxCurrent);
        }
    }
}
