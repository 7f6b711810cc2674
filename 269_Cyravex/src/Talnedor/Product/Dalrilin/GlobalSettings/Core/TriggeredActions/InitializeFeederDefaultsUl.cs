/*
 * Fills the available-value lists of the UL feeder default options when MainCircuitConfigurator
 * fires, following the IEC feeder action with a smaller UL set of eight options. Each option is
 * fetched through StructureHelper and given a list from a fresh OptionsProvider. Only the control
 * circuit voltage list depends on another option, the voltage type, so that type is filled and
 * read first.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Model;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Core.TriggeredActions
{
    internal class InitializeFeederDefaultsUl : TriggeredActionBase
    {
        /// <summary>
        /// This action shares its single trigger name with the other initialize actions shown here.
        /// </summary>
        public override IEnumerable<string> Triggers => new[] { "MainCircuitConfigurator" };

        public override void Execute(IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            OptionsProvider optionsProvider = new OptionsProvider();

            UserSelectionConfiguratorOptionalString startTypeOption = StructureHelper.GetFeederDefaultsUlStartTypeOption(model);
            UserSelectionConfiguratorOptionalString constructionTypeOption = StructureHelper.GetFeederDefaultsUlConstructionTypeOption(model);
            UserSelectionConfiguratorOptionalString coordinationTypeOption = StructureHelper.GetFeederDefaultsUlCoordinationTypeOption(model);
            UserSelectionConfiguratorOptionalString controlCircuitVoltageTypeOption = StructureHelper.GetFeederDefaultsUlControlCircuitVoltageTypeOption(model);
            UserSelectionConfiguratorOptionalString controlCircuitVoltageOption = StructureHelper.GetFeederDefaultsUlControlCircuitVoltageOption(model);
            UserSelectionConfiguratorOptionalString connectionTypeOption = StructureHelper.GetFeederDefaultsUlConnectionTypeOption(model);
            UserSelectionConfiguratorOptionalString installationAltitudeOption = StructureHelper.GetFeederDefaultsUlInstallationAltitudeOption(model);
            UserSelectionConfiguratorOptionalString maximumTerminalTemperatureOption = StructureHelper.GetFeederDefaultsUlMaximumTerminalTemperatureOption(model);

            SetAvailableValues(startTypeOption, optionsProvider.StartTypesUl());
            SetAvailableValues(constructionTypeOption, optionsProvider.ConstructionTypesUl());
            SetAvailableValues(coordinationTypeOption, optionsProvider.CoordinationTypesUl());

            SetAvailableValues(controlCircuitVoltageTypeOption, optionsProvider.ControlCircuitVoltageTypesUl());
            // This is read after the voltage type list is set on the previous line. The voltage
            // list below is built from this value, so the two calls must keep this order.
            var voltageType = controlCircuitVoltageTypeOption.GetValueOrDefault();
            SetAvailableValues(controlCircuitVoltageOption, optionsProvider.ControlCircuitVoltagesUl(voltageType));

            SetAvailableValues(connectionTypeOption, optionsProvider.ConnectionTypesUl());
            SetAvailableValues(installationAltitudeOption, optionsProvider.InstallationAltitudesUl());
            // The terminal temperature list comes from the feeder variant of the provider method,
            // while the UL load defaults use a separate load variant, so the two lists can differ.
            SetAvailableValues(maximumTerminalTemperatureOption, optionsProvider.MaximumTerminalTemperaturesFeederUl());
        }

        /// <summary>
        /// Returns false for any id, so no id is reported as preferred.
        /// </summary>
        protected override bool IsPrefered(string id) => false;
    }
}
