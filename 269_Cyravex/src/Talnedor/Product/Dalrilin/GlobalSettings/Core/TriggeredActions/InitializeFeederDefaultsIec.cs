/*
 * Fills the available-value lists of the IEC feeder default options in the model whenever the
 * MainCircuitConfigurator trigger fires. Execute looks up each option through StructureHelper,
 * then gives each one the list that a fresh OptionsProvider returns. Two lists depend on other
 * options: overload protections follow the protection type, and control circuit voltages follow
 * the control circuit voltage type. Each dependent option is therefore filled after the option it
 * reads.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Model;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Core.TriggeredActions
{
    internal class InitializeFeederDefaultsIec : TriggeredActionBase
    {
        /// <summary>
        /// The action is registered against this single trigger name, and a new array is built on
        /// each read.
        /// </summary>
        public override IEnumerable<string> Triggers => new[] { "MainCircuitConfigurator" };

        /// <summary>
        /// All twelve options are looked up first and given their lists second, and all of them are
        /// refreshed on each run whichever options changed.
        /// </summary>
        public override void Execute(IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // A new provider is created on each run, and every list below comes from this one
            // instance.
            OptionsProvider optionsProvider = new OptionsProvider();

            UserSelectionConfiguratorOptionalString startTypeOption = StructureHelper.GetFeederDefaultsIecStartTypeOption(model);
            UserSelectionConfiguratorOptionalString protectionTypeOption = StructureHelper.GetFeederDefaultsIecProtectionTypeOption(model);
            UserSelectionConfiguratorOptionalString overloadProtectionOption =
                StructureHelper.GetFeederDefaultsIecOverloadProtectionOption(model);
            UserSelectionConfiguratorOptionalString coordinationTypeOption =
                StructureHelper.GetFeederDefaultsIecCoordinationTypeOption(model);
            UserSelectionConfiguratorOptionalString tripClassOption = StructureHelper.GetFeederDefaultsIecTripClassOption(model);
            UserSelectionConfiguratorOptionalString controlCircuitVoltageTypeOption =
                StructureHelper.GetFeederDefaultsIecControlCircuitVoltageTypeOption(model);
            UserSelectionConfiguratorOptionalString controlCircuitVoltageOption =
                StructureHelper.GetFeederDefaultsIecControlCircuitVoltageOption(model);
            UserSelectionConfiguratorOptionalString connectionTypeOption = StructureHelper.GetFeederDefaultsIecConnectionTypeOption(model);
            UserSelectionConfiguratorOptionalString installationAltitudeOption =
                StructureHelper.GetFeederDefaultsIecInstallationAltitudeOption(model);
            UserSelectionConfiguratorOptionalString maximumNoOfLoadsInDuctOption =
                StructureHelper.GetFeederDefaultsIecNoOfLoadsInDuctOption(model);
            UserSelectionConfiguratorOptionalString feederDefaultsIecInstallationMethodOption = StructureHelper.GetFeederDefaultsIecInstallationMethodOption(model);
            UserSelectionConfiguratorOptionalString feederDefaultsIecCableTypeOption = StructureHelper.GetFeederDefaultsIecCableTypeOption(model);

            SetAvailableValues(startTypeOption, optionsProvider.StartTypesIec());
            SetAvailableValues(protectionTypeOption, optionsProvider.ProtectionTypesIec());
            // This is read only after the protection type list is set, so the value passed on is
            // the option as it stands once its own list is in place; moving this line above the
            // previous call would change that order.
            var protectionType = protectionTypeOption.GetValueOrDefault();
            // The overload protection list is built from the protection type read just above, so
            // this call must come after that read.
            SetAvailableValues(overloadProtectionOption, optionsProvider.OverloadProtectionsIec(protectionType));
            SetAvailableValues(coordinationTypeOption, optionsProvider.CoordinationTypesIec());

            SetAvailableValues(tripClassOption, optionsProvider.TripClassesIec());

            SetAvailableValues(controlCircuitVoltageTypeOption, optionsProvider.ControlCircuitVoltageTypesIec());
            // The same order applies as for protection type: the voltage type is read after its
            // list is set, and the voltage list on the next line is built from it.
            var voltageType = controlCircuitVoltageTypeOption.GetValueOrDefault();
            SetAvailableValues(controlCircuitVoltageOption, optionsProvider.ControlCircuitVoltagesIec(voltageType));

            SetAvailableValues(connectionTypeOption, optionsProvider.ConnectionTypesIec());
            SetAvailableValues(installationAltitudeOption, optionsProvider.InstallationAltitudesIec());
            SetAvailableValues(maximumNoOfLoadsInDuctOption, optionsProvider.NoOfLoadsInDuctIec());
            SetAvailableValues(feederDefaultsIecInstallationMethodOption, optionsProvider.InstallationMethodsIec());
            SetAvailableValues(feederDefaultsIecCableTypeOption, optionsProvider.CableTypesIec());
        }

        /// <summary>
        /// Returns false for any id, so this action reports no id as preferred.
        /// </summary>
        protected override bool IsPrefered(string id) => false;
    }
}
