/*
 * When the "UnitToConnectTo" option changes, visits each unit on the "DecentralModulesOutside"
 * page. For each one it either stores the id of the composition its selection resolves to, or
 * clears the unit's connection options. Nothing runs unless an outside periphery device type is
 * present.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

#nullable enable

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class SetUnitToConnectTo : TriggeredAction
    {
        public SetUnitToConnectTo(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "UnitToConnectTo";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            if (!StructureHelper.HasPeripheryOutsideDeviceType(model))
            {
                return;
            }

            var outsideUnits = StructureHelper.GetAllUnits(model, "DecentralModulesOutside");
            foreach (var unit in outsideUnits)
            {
                var connectToUnitOption = StructureHelper.GetConnectToUnitOption(model, unit);
                var unitToConnectToOption = StructureHelper.GetUnitToConnectToOption(model, unit);
                var selectedUnitToConnectTo = UnitConnectionHelper.GetSelectedCompositionToConnectTo(model, unitToConnectToOption);

                // A null result means the current selection resolves to no composition. In that
                // case the connect-to option and the unit-to-connect-to option are cleared
                // together, instead of storing an id.
                if (selectedUnitToConnectTo != null)
                {
                    UnitConnectionHelper.SetCompositionToConnectToId(unitToConnectToOption, selectedUnitToConnectTo.Id);
                }
                else
                {
                    UnitConnectionHelper.ClearUnitToConnectToOption(connectToUnitOption, unitToConnectToOption);
                }
            }
        }
    }
}
