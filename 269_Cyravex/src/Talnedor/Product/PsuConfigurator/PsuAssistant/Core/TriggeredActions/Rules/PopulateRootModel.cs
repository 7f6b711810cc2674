/*
 * Fills the static parts of the assistant's model each time the rule runs. It writes header and
 * description texts onto disclaimer options for the consumer and power-supply pages, offers the
 * concurrency factors on the consumer page, and offers the buffer load choices in the buffer
 * popup. It then returns a constraint built around the no-valid-power-supply warning. The three
 * Populate methods only write onto options fetched from the model through StructureHelper, and
 * none of them reads what another wrote. The concurrency factor list is computed once per process
 * in static fields, and IsPrefered additionally reports the entry containing "100" as preferred.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Specific.Dc24Volt;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Rules
{
    internal class PopulateRootModel : BaseRuleTrigger
    {
        private readonly ITextAppComponent _textAppComponent;

        public PopulateRootModel(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
            // Taken from ServiceWrapper once at construction and used for the GetText lookups in
            // the Populate methods.
            _textAppComponent = ServiceWrapper.TextAppComponent;
        }

        protected override IConfigurationConstraint GetConfigurationConstraint(
            IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            PopulateConsumerPage(model);
            PopulateBufferPopup(model);
            PopulatePowerSuppliesPage(model);
            // The warning option is marked internal before it is placed in the constraint; a new
            // constraint with the localized warning text is returned on every run, never null.
            var optional = StructureHelper.GetNoValidPowerSupplyWarning(model);
            optional.IsInternal = true;

            var configurationConstraint = new ConfigurationConstraint();
            configurationConstraint.AddOptions(optional);
            configurationConstraint.LocalizedErrorText = ServiceWrapper.GetProgramText("PsuAssistant.PowerSupplies.NoValidPowerSupplyWarning");
            return configurationConstraint;
        }

        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private static readonly List<string> ConcurrencyFactors = Dc24VoltUpdatePsPropertiesHelper.GetAllConcurrencyFactors(false);
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private static readonly string DefaultConcurrencyFactor =
            ConcurrencyFactors.FirstOrDefault(c => c.Contains("100"));

        private void PopulatePowerSuppliesPage(IGraph model)
        {
            // The direct cast throws InvalidCastException if StructureHelper returns an option of
            // another type; the same holds for the other casts in this class.
            var option48V = (UserSelectionConfiguratorOptionalValueBase)StructureHelper.GetInformationDisclaimer48V(model);
            option48V.Header = _textAppComponent.GetText("Disclaimer.PowerSupply48V.Header");
            option48V.Description = _textAppComponent.GetText("Disclaimer.PowerSupply48V.Content");
        }

        private void PopulateBufferPopup(IGraph model)
        {
            var loadOption = StructureHelper.GetBufferLoadOption(model); 
            loadOption.Header = _textAppComponent.GetText("PowerSupplies.BufferModules.LoadHeader");

            var bufferTimeOption = StructureHelper.GetBufferTimeInSecondsOption(model);
            bufferTimeOption.Header = _textAppComponent.GetText("PsuAssistant.Ups8600Page.BufferTimeInSeconds");

            // Offers eight load steps from 5 A to 40 A in 5 A steps, each formatted through
            // ValueWithUnit.AsString; the list is rebuilt and applied again on every run.
            TriggeredActionBase.SetAvailableValues(loadOption,
                new List<string>()
                {
                    ValueWithUnit.Create(5, Unit.Ampere).AsString(null, true),
                    ValueWithUnit.Create(10, Unit.Ampere).AsString(null, true),
                    ValueWithUnit.Create(15, Unit.Ampere).AsString(null, true),
                    ValueWithUnit.Create(20, Unit.Ampere).AsString(null, true),
                    ValueWithUnit.Create(25, Unit.Ampere).AsString(null, true),
                    ValueWithUnit.Create(30, Unit.Ampere).AsString(null, true),
                    ValueWithUnit.Create(35, Unit.Ampere).AsString(null, true),
                    ValueWithUnit.Create(40, Unit.Ampere).AsString(null, true)
                }
            );

            var highCostDisclaimerOption = (UserSelectionConfiguratorOptionalValueBase)StructureHelper.GetHighCostDisclaimerOption(model);
            highCostDisclaimerOption.Header = "PowerSupplies.BufferModules.HighCostDisclaimer.Title";
            highCostDisclaimerOption.Description = "PowerSupplies.BufferModules.HighCostDisclaimer.Content";
        }

        protected override bool IsPrefered(string id)
        {
            // Returns true for the default concurrency factor even when the base check would not;
            // if no factor contains "100", DefaultConcurrencyFactor is null and only a null id
            // matches it.
            return id == DefaultConcurrencyFactor || base.IsPrefered(id);
        }

        private void PopulateConsumerPage(IGraph model)
        {
            var informationConsumptionsRequired = (UserSelectionConfiguratorOptionalValueBase)StructureHelper.GetInformationDisclaimerOption(model);
            // Header and Description receive the constant keys declared at the bottom of the class
            // as they stand, without a lookup through _textAppComponent.
            informationConsumptionsRequired.Header = DisclaimerNec2Title;
            informationConsumptionsRequired.Description = DisclaimerNec2Content;

            PopulateConcurrencyFactorForConsumer(model);
        }

        private void PopulateConcurrencyFactorForConsumer(IGraph model)
        {
            var concurrencyFactorOption = StructureHelper.GetConcurrencyFactorOption(model); 
            // Uses the shared static list, so every run offers the same factors in the same order.
            SetAvailableValuesAndSelectValue(concurrencyFactorOption, ConcurrencyFactors);
        }

        private const string DisclaimerNec2Title = "Disclaimer.NEC2.Title";
        private const string DisclaimerNec2Content = "Disclaimer.NEC2.Content";
    }
}
