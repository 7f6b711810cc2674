/*
 * Sets the UL infeed nominal voltage option to the default that OptionsProvider gives for the
 * current system configuration, each time the SystemConfiguration trigger fires. The value is
 * overwritten rather than filled only when empty. As a result, a nominal voltage already chosen is
 * replaced on every run.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Model;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Core.TriggeredActions
{
    internal class SetDefaultNominalVoltageUl : TriggeredActionBase
    {
        public override IEnumerable<string> Triggers =>
            new[]
            {
                "SystemConfiguration",
            };

        public override void Execute(IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            OptionsProvider optionsProvider = new OptionsProvider();

            UserSelectionConfiguratorOptionalString systemConfigurationOption = StructureHelper.GetInfeedDefaultsUlSystemConfigurationOption(model);

            UserSelectionConfiguratorOptionalString nominalVoltageOption = StructureHelper.GetInfeedDefaultsUlNominalVoltageOption(model);

            // get selection values
            string systemConfiguration = systemConfigurationOption.Value;

            // set value
            nominalVoltageOption.Value = optionsProvider.NominalVoltageUlDefault(systemConfiguration);
        }

        /// <summary>
        /// This is overridden to true, while the other actions shown here keep the base setting.
        /// Going by its name, the action then runs only for changes made by the user.
        /// </summary>
        public override bool ExecuteOnlyOnUserChange => true;

        /// <summary>
        /// Returns false for any id, so nothing is reported as preferred.
        /// </summary>
        protected override bool IsPrefered(string id) => false;
    }
}
