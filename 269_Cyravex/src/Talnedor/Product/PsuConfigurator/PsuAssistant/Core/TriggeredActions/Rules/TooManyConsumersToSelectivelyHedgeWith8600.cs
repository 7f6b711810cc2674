/*
 * Flags a selected 8600 supply with more than one output when its connected consumers cannot each
 * be placed on a separate output using the supply and at most four CNX modules. The rule is
 * skipped unless the selected supply is of that device type and its OutputsCount exceeds one.
 * Otherwise it gathers consumer currents, candidate modules and the supply itself, and passes them
 * to Psu8600SelectiveHedgingCalculator. A violation returns a constraint on the consumer page and
 * consumer list with a localized message; every other path returns ConfigurationConstraint.None.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;
using JetBrains.Annotations;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Rules
{
    internal class TooManyConsumersToSelectivelyHedgeWith8600 : BaseRuleTrigger
    {
        private readonly Psu8600SelectiveHedgingCalculator _calculator;

        public TooManyConsumersToSelectivelyHedgeWith8600([NotNull] ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
            // The calculator holds no fields, so one instance can serve every run; each call gets
            // its own lists.
            _calculator = new Psu8600SelectiveHedgingCalculator();
        }

        protected override IConfigurationConstraint GetConfigurationConstraint(
            IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            if (!ShouldTriggerRun(model))
            {
                return ConfigurationConstraint.None;
            }
            if (!IsRuleViolated(model))
            {
                return ConfigurationConstraint.None;
            }
            var configurationConstraint = new ConfigurationConstraint();
            var page = StructureHelper.GetConsumerPage(model);
            configurationConstraint.AddPages(page);
            var error = StructureHelper.GetConsumerList(model);
            configurationConstraint.AddOptions(error);
            configurationConstraint.LocalizedErrorText =
                ServiceWrapper.TextProvider.GetText("PsuAssistant.Rule.TooManyConsumersToSelectivelyHedgeWith8600");
            return configurationConstraint;
        }

        private bool IsRuleViolated(IGraph model)
        {
            var amountOfConnectedConsumers = AmountOfConnectedConsumers(model);
            // Sorted highest first, which the calculator relies on so that the module chosen for a
            // group's first consumer can carry each later one.
            var consumptions = CurrentConsumptions(model).OrderByDescending(x => x).ToList();
            var psuItself = PsuItself(model);
            // A fresh list on each run, because the calculator removes entries from it; the supply
            // is appended as the same instance that is passed as psuItself, so the calculator can
            // tell it apart.
            var possibleCnxModules = PossibleCnxModules().Concat(psuItself.Yield()).ToList();
            var canBeSelectivelyHedgedWithMax4Cnx = _calculator.CanModulesBeSelectivelyHedged(consumptions,
                possibleCnxModules, psuItself, amountOfConnectedConsumers);
            return !canBeSelectivelyHedgedWithMax4Cnx;
        }

        private int AmountOfConnectedConsumers(IGraph model)
        {
            return StructureHelper.GetAllAssignToPsuConsumers(model).Count();
        }

        private CnxModule PsuItself(IGraph model)
        {
            var selectedPowerSupply = StructureHelper.GetSelectedPowerSupply(model);
            return ToCnxModule(selectedPowerSupply);
        }

        private IEnumerable<ValueWithUnit> CurrentConsumptions(IGraph model)
        {
            return StructureHelper.GetAllAssignToPsuConsumers(model)
                .Select(consumerOption => StructureHelper.GetCurrentConsumptionOption(model, consumerOption))
                .Select(x => x.Value.As(Unit.Ampere));
        }

        private IEnumerable<CnxModule> PossibleCnxModules()
        {
            // Takes the members of the SitopPsu8600 group, leaves out extension modules, and turns
            // each into its output count and per-channel current.
            return ServiceWrapper.ProductService.GetArticleGroupMembers("SitopPsu8600", Cyravex.Business.EditionsFilterMode.Use)
                .Where(mlfb => !ServiceWrapper.ProductService.IsMemberOfArticleGroup(mlfb, "SitopPsu8600ExtensionModule"))
                .Select(ToCnxModule);
        }

        private CnxModule ToCnxModule(string cnxMlfb)
        {
            ValueWithUnit outputsCount = ServiceWrapper.ProductService.GetArticlePropertyValue(cnxMlfb, "OutputsCount");
            ValueWithUnit maxOutputCurrent =
                ServiceWrapper.ProductService.GetArticlePropertyValue(cnxMlfb, "OutputCurrentPerChannel");
            return new CnxModule(outputsCount.AsInt(), maxOutputCurrent);
        }

        private bool ShouldTriggerRun(IGraph model)
        {
            return HasUserSelected8600WithMoreThanOneOutput(model);
        }

        private bool HasUserSelected8600WithMoreThanOneOutput(IGraph model)
        {
            var selectedPowerSupply = StructureHelper.GetSelectedPowerSupply(model);
            var is8600Psu = ServiceWrapper.ProductService.IsMemberOfDeviceType(selectedPowerSupply, "SitopPsu8600");
            var hasMoreThanOneOutput = ServiceWrapper.ProductService
                .GetArticlePropertyValue(selectedPowerSupply, "OutputsCount").AsInt() > 1;
            return is8600Psu && hasMoreThanOneOutput;
        }
    }
}
