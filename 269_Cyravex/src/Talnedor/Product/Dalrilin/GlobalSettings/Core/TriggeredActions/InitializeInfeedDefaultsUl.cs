/*
 * Fills the available-value lists of the UL infeed system configuration and frequency options when
 * MainCircuitConfigurator fires. Unlike the IEC infeed action, it gives the nominal voltage option
 * no list here. Instead, SetDefaultNominalVoltageUl writes that option's value when the
 * SystemConfiguration trigger fires.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Model;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Core.TriggeredActions
{
    internal class InitializeInfeedDefaultsUl : TriggeredActionBase
    {
        public override IEnumerable<string> Triggers => new[] { "MainCircuitConfigurator" };

        public override void Execute(Cyravex.Graph.IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            OptionsProvider optionsProvider = new OptionsProvider();

            UserSelectionConfiguratorOptionalString systemConfigurationOption = StructureHelper.GetInfeedDefaultsUlSystemConfigurationOption(model);
            UserSelectionConfiguratorOptionalString frequencyOption = StructureHelper.GetInfeedDefaultsUlFrequencyOption(model);
            

            SetAvailableValues(systemConfigurationOption, optionsProvider.SystemConfigurationsUl());
            SetAvailableValues(frequencyOption, optionsProvider.FrequenciesUl());
        }

        /// <summary>
        /// Returns false for any id, so nothing is reported as preferred.
        /// </summary>
        protected override bool IsPrefered(string id) => false;
    }
}
