/*
 * Runs when the user changes the selected power supply. It turns the DC UPS request option off and
 * empties the four power-failure bridging lists: buffer units, UPS units, general units and buffer
 * module articles. Any bridging configured for the previous power supply is therefore dropped.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.PowerFailureBridging
{
    internal class ResetPowerFailureBridgingOnPsuSwitched : TriggeredAction
    {
        private readonly IModelInitializer _modelInitializer;

        public ResetPowerFailureBridgingOnPsuSwitched(
            ServiceWrapper serviceWrapper,
            IModelInitializer modelInitializer) : base(serviceWrapper)
        {
            _modelInitializer = modelInitializer;
        }

        /// <summary>
        /// Set to true so this reset reacts to a user's switch of power supply rather than to every
        /// change of that option.
        /// </summary>
        public override bool ExecuteOnlyOnUserChange => true;

        public override IEnumerable<string> Triggers
        {
            get { yield return "SelectedPowerSupply"; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var dcUsvRequestedOption = StructureHelper.GetDcUsvRequestedOption(model);
            // Cleared first, so the DC UPS request never carries over to the newly chosen power
            // supply.
            dcUsvRequestedOption.Value = false;

            var powerFailureBridgingBufUnitsOption = StructureHelper.GetPowerFailureBridgingBufUnitsOption(model);
            var powerFailureBridgingUpsUnitsOption = StructureHelper.GetPowerFailureBridgingUpsUnitsOption(model);
            var powerFailureBridgingUnitsOption = StructureHelper.GetPowerFailureBridgingUnitsOption(model);
            var bufferModuleArticlesListOption = StructureHelper.GetBufferModuleArticlesListOption(model);

            Reset(powerFailureBridgingBufUnitsOption, model);
            Reset(powerFailureBridgingUpsUnitsOption, model);
            Reset(powerFailureBridgingUnitsOption, model);
            Reset(bufferModuleArticlesListOption, model);
        }

        private void Reset(UserSelectionConfiguratorList listOption, IGraph model)
        {
            // An already empty list is left alone, so UpdateCount only runs when there are
            // elements to remove.
            if (listOption.Count != 0)
            {
                UserSelectionConfiguratorListHelper.UpdateCount(model, listOption, 0, _modelInitializer);
            }
        }
    }
}
