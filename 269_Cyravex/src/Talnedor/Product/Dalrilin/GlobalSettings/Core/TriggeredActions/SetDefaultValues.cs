/*
 * Writes fixed starting values into global setting options that still have no value, when
 * MainCircuitConfigurator fires. Each option is fetched through StructureHelper and left as it is
 * if it already holds a value, so user entries survive every rerun. The first two options are used
 * without a null check and so must exist in the model. Every later option is skipped when its
 * lookup returns null. Some options receive numbers and others receive strings.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Model;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Core.TriggeredActions
{
    internal class SetDefaultValues : TriggeredActionBase
    {
        public override IEnumerable<string> Triggers => new[] { "MainCircuitConfigurator"};

        public override void Execute(Cyravex.Graph.IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var ambientAirTemperatureInside = StructureHelper.GetAmbientAirTemperatureInsideOption(model);
            // Only an empty option is filled; a value already set by the user or by an earlier run
            // is kept.
            if (!ambientAirTemperatureInside.HasValue)
            {
                ambientAirTemperatureInside.Value = 40;
            }

            var maxshortCircuitRating=StructureHelper.GetMaxShortCircuitRatingOption(model);
            if (!maxshortCircuitRating.HasValue)
            {
                maxshortCircuitRating.Value = 50;
            }

            var ambientAirTemperatureOutside = StructureHelper.GetAmbientAirTemperatureOutsideOption(model);
            // The null check skips models where the lookup finds no such option, and the same
            // guard repeats for each option below.
            if (ambientAirTemperatureOutside != null && !ambientAirTemperatureOutside.HasValue)
            {
                ambientAirTemperatureOutside.Value = 25;
            }

            var cableLength = StructureHelper.GetCableLengthOption(model);
            if (cableLength != null && !cableLength.HasValue)
            {
                cableLength.Value = 25;
            }

            var controlCircuitVoltageType = StructureHelper.GetControlCircuitVoltageTypeOption(model);
            if (controlCircuitVoltageType != null && !controlCircuitVoltageType.HasValue)
            {
                // Type and voltage are defaulted separately, each only when empty, so a model with
                // a type already set but an empty voltage still gets "24".
                controlCircuitVoltageType.Value = "DC";
            }

            var controlCircuitVoltage = StructureHelper.GetControlCircuitVoltageOption(model);
            if (controlCircuitVoltage != null && !controlCircuitVoltage.HasValue)
            {
                controlCircuitVoltage.Value = "24";
            }

            var installationMethod = StructureHelper.GetFeederDefaultsInstallationMethodOption(model);
            if (installationMethod != null && !installationMethod.HasValue)
            {
                // The feeder and load installation methods receive the same key, and both
                // loads-in-duct options receive "2", so feeder and load defaults start out alike.
                installationMethod.Value = "GlobalSettings.IecInstallationMethod.B2";
            }

            var noOfLoadsInDuct = StructureHelper.GetFeederDefaultsNoOfLoadsInDuctOption(model);
            if (noOfLoadsInDuct != null && !noOfLoadsInDuct.HasValue)
            {
                noOfLoadsInDuct.Value = "2";
            }

            var loadInstallationMethod = StructureHelper.GetLoadDefaultsInstallationMethodOption(model);
            if (loadInstallationMethod != null && !loadInstallationMethod.HasValue)
            {
                loadInstallationMethod.Value = "GlobalSettings.IecInstallationMethod.B2";
            }

            var loadNoOfLoadsInDuct = StructureHelper.GetLoadDefaultsNoOfLoadsInDuctOption(model);
            if (loadNoOfLoadsInDuct != null && !loadNoOfLoadsInDuct.HasValue)
            {
                loadNoOfLoadsInDuct.Value = "2";
            }
        }

        protected override bool IsPrefered(string id) => false;
    }
}
