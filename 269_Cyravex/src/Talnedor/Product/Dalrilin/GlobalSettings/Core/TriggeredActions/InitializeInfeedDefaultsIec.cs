/*
 * Fills the available-value lists of three IEC infeed default options when MainCircuitConfigurator
 * fires: system configuration, nominal voltage and frequency. Each option is fetched through
 * StructureHelper, and none of the three lists is built from another option's value.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Model;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Core.TriggeredActions
{
    internal class InitializeInfeedDefaultsIec : TriggeredActionBase
    {
        public override IEnumerable<string> Triggers => new[] { "MainCircuitConfigurator" };

        public override void Execute(Cyravex.Graph.IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            OptionsProvider optionsProvider = new OptionsProvider();

            UserSelectionConfiguratorOptionalString systemConfigurationOption = StructureHelper.GetInfeedDefaultsIecSystemConfigurationOption(model);
            UserSelectionConfiguratorOptionalString nominalVoltageOption = StructureHelper.GetInfeedDefaultsIecNominalVoltageOption(model);
            UserSelectionConfiguratorOptionalString frequencyOption = StructureHelper.GetInfeedDefaultsIecFrequencyOption(model);

            SetAvailableValues(systemConfigurationOption, optionsProvider.SystemConfigurationsIec());
            // In the IEC infeed set, the nominal voltage is chosen from the main circuit voltage
            // list. The UL infeed instead gets a single default value from
            // SetDefaultNominalVoltageUl.
            SetAvailableValues(nominalVoltageOption, optionsProvider.MainCircuitVoltagesIec());
            SetAvailableValues(frequencyOption, optionsProvider.FrequenciesIec());
        }

        /// <summary>
        /// Returns false for any id, so nothing is reported as preferred.
        /// </summary>
        protected override bool IsPrefered(string id) => false;
    }
}
