/*
 * Fills the available-value lists of the two UL load default options, minimum cross section and
 * maximum terminal temperature, when MainCircuitConfigurator fires. Neither list is built from
 * another option's value.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Model;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Core.TriggeredActions
{
    internal class InitializeLoadDefaultsUl : TriggeredActionBase
    {
        public override IEnumerable<string> Triggers => new[] { "MainCircuitConfigurator" };

        public override void Execute(IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            OptionsProvider optionsProvider = new OptionsProvider();

            UserSelectionConfiguratorOptionalString minimumCrossSectionOption =
                StructureHelper.GetLoadDefaultsUlMinimumCrossSectionOption(model);
            UserSelectionConfiguratorOptionalString maximumTerminalTemperatureOption =
                StructureHelper.GetLoadDefaultsUlMaximumTerminalTemperatureOption(model);

            SetAvailableValues(minimumCrossSectionOption, optionsProvider.CrossSectionsUl());
            // This uses the load variant of the terminal temperature list. The UL feeder defaults
            // take the feeder variant, so the two options can offer different choices.
            SetAvailableValues(maximumTerminalTemperatureOption, optionsProvider.MaximumTerminalTemperaturesLoadUl());
        }

        /// <summary>
        /// Returns false for any id, so nothing is reported as preferred.
        /// </summary>
        protected override bool IsPrefered(string id) => false;
    }
}
