/*
 * Triggered action that runs when the SystemConfiguration option changes and refreshes the UL
 * infeed-default nominal voltage option. It reads the current system configuration, asks a new
 * OptionsProvider for the main circuit voltages allowed for it, and hands that list to the base
 * class, which sets the available values and the selection. IsPrefered returns false for every id.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Model;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Core.TriggeredActions
{
    internal class SetInfeedNominalVoltageUl : TriggeredActionBase
    {
        public override IEnumerable<string> Triggers
        {
            get { yield return "SystemConfiguration"; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var systemConfigurationOption = StructureHelper.GetInfeedDefaultsUlSystemConfigurationOption(model);
            var nominalVoltageOption = StructureHelper.GetInfeedDefaultsUlNominalVoltageOption(model);

            string systemConfiguration = systemConfigurationOption.GetValueOrDefault();

            var possibleNominalVoltages = new OptionsProvider().MainCircuitVoltagesUl(systemConfiguration);

            SetAvailableValuesAndSelectValue(nominalVoltageOption, possibleNominalVoltages);
        }

        protected override bool IsPrefered(string id)
        {
            return false;
        }
    }
}
