/*
 * Decides, for each module row touched by an MLFB or connection type change, whether its
 * temperature option is shown. The connection type option's visibility is checked first. If it is
 * visible, the decision rests on a catalogue query in HasBaseUnitsForConnectionTypeAndTemperature,
 * which narrows the accessories of the selected MLFB to those matching the selected connection
 * type and supporting temperature capture.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class DecentralModulesTemperatureOptionVisibility : TriggeredAction
    {
        public DecentralModulesTemperatureOptionVisibility(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "ModuleMlfb";
                yield return "ConnectionType";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            foreach (var changedOption in changedOptions)
            {
                // Each changed option is mapped to its own module row, so several changed rows are
                // evaluated independently.
                var moduleRow = StructureHelper.GetParentModuleRow(model, changedOption);
                var connectionTypeOption = StructureHelper.GetConnectionTypeOption(model, moduleRow);
                var temperatureOption = StructureHelper.GetTemperatureOption(model, moduleRow);

                // Option not visible if no origin base unit can be found for the selected MLFB
                if (!connectionTypeOption.Visible)
                {
                    temperatureOption.Visible = false;
                    continue;
                }

                var mlfb = StructureHelper.GetSelectedMlfb(model, moduleRow);
                var connectionType = StructureHelper.GetSelectedConnectionType(model, moduleRow);
                var hasBaseUnitsForConnectionTypeAndTemperature =
                    HasBaseUnitsForConnectionTypeAndTemperature(mlfb, connectionType);
                temperatureOption.Visible = hasBaseUnitsForConnectionTypeAndTemperature;
            }
        }

        /// <summary>
        /// Chains three ServiceWrapper calls: all accessories for the MLFB, then those whose
        /// auxiliary terminal matches the connection type, then those with temperature capture. It
        /// returns true as soon as one remains, so a single matching base unit is enough to show
        /// the option.
        /// </summary>
        private bool HasBaseUnitsForConnectionTypeAndTemperature(string mlfb, string connectionType)
        {
            var availableAccessories = ServiceWrapper.GetAvailableAccessories(mlfb);
            var accessoriesWithMatchingConnectionType = ServiceWrapper.FilterByAuxTerminal(availableAccessories, mlfb, connectionType);
            var baseUnitsWithTemperatureCapture =
                ServiceWrapper.FilterByTemperatureCapture(accessoriesWithMatchingConnectionType, true);
            return baseUnitsWithTemperatureCapture.Any();
        }
    }
}
