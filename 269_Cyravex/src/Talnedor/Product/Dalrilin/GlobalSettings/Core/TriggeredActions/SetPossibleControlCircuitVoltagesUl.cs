/*
 * Triggered action that runs when ControlCircuitVoltageType changes and refreshes the UL
 * feeder-default control circuit voltage option. It takes the selected voltage type and asks a new
 * OptionsProvider for the matching UL voltages. The base class then sets those as available values
 * and picks a selection, with IsPrefered returning false for every id.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Model;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Core.TriggeredActions
{
    internal class SetPossibleControlCircuitVoltagesUl : TriggeredActionBase
    {
        public override IEnumerable<string> Triggers
        {
            get { yield return "ControlCircuitVoltageType"; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var options = new OptionsProvider();
            var controlCircuitVoltage = StructureHelper.GetFeederDefaultsUlControlCircuitVoltageOption(model);
            var controlCircuitType = StructureHelper.GetFeederDefaultsUlControlCircuitVoltageTypeOption(model).Value;

            SetAvailableValuesAndSelectValue(controlCircuitVoltage, options.ControlCircuitVoltagesUl(controlCircuitType));
        }

        protected override bool IsPrefered(string id)
        {
            return false;
        }
    }
}
