/*
 * When the selected power supply changes, shows or hides the consumer page, and when hiding it,
 * unassigns every consumer from the power supply. The page qualifies if the selection is empty or
 * a 24 V DC supply and is not the unspecified supply, and it always qualifies in create mode. When
 * it qualifies, its visibility follows whether the consumer list is non-empty.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Consumers
{
    internal class ShowConsumersPage : TriggeredAction
    {
        public ShowConsumersPage(ServiceWrapper serviceWrapper) : base(serviceWrapper) { }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "SelectedPowerSupply";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var selectedPowerSupply = StructureHelper.GetSelectedPowerSupply(model);
            var setVisible = IsEmptyOrDc24VPsu(selectedPowerSupply) && !StructureHelper.IsUnspecifiedPowerSupplySelected(model);
            // In the qualifying branch, an empty consumer list hides the page without
            // disconnecting anything.
            var hasConsumers = StructureHelper.GetConsumerList(model).Count > 0;
            var isCreateMode = ServiceWrapper.AssistantMode == AssistantMode.CreateMode;

            // Create mode overrides the supply check, so consumers are never disconnected in
            // create mode.
            if (isCreateMode)
            {
                setVisible = true;
            }

            if (setVisible)
            {
                SetConsumersPageVisibility(model, hasConsumers);
                // Returning here skips the disconnect step.
                return;
            }

            SetConsumersPageVisibility(model, false);
            DisconnectAllConsumers(model);
        }

        private void DisconnectAllConsumers(IGraph model)
        {
            var consumers = StructureHelper.GetAllAssignToPsuConsumers(model);

            foreach (var consumerReference in consumers)
            {
                // Consumers are not removed; only each one's assign-to-supply option is set to
                // false.
                StructureHelper.GetAssignToPsuOption(model, consumerReference).Value = false;
            }
        }

        private void SetConsumersPageVisibility(IGraph model, bool visible)
        {
            StructureHelper.GetConsumerPage(model).Visible = visible;
        }

        private bool IsEmptyOrDc24VPsu(string selectedPowerSupply)
        {
            // A null or empty selection qualifies without calling the calculation service.
            return string.IsNullOrEmpty(selectedPowerSupply) || ServiceWrapper.Dc24VoltCalculationService.IsDc24VPowerSupply(selectedPowerSupply);
        }
    }
}
