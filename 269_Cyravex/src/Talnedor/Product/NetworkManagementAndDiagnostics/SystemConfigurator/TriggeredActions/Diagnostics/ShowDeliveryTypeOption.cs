/*
 * Shows the delivery type option once the node count option is visible and holds a value, and then
 * fills it with the delivery types reported by the service wrapper. Each raw type gets the
 * "NetworkManagementAndDiagnostics." prefix, so the stored value has the dotted form that
 * ShowDiagnosticsMlfb later splits on '.' to get the bare type back.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.TriggeredActions.Diagnostics
{
    internal
        class ShowDeliveryTypeOption
        : TriggeredAction
    {
        public ShowDeliveryTypeOption(ServiceWrapper serviceWrapper)
        {
            _serviceWrapper = serviceWrapper;
        }

        #region Implementation of TriggeredAction
        /// <summary>
        /// An iterator, so a new sequence is produced on each read; "DiagnosticsNodeCount" is its
        /// only key.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "DiagnosticsNodeCount";
            }
        }

        public override void Execute(IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var nodeCountOption = model.GetDiagnosticsNodeCountOption();
            var deliveryTypeOption = model.GetDiagnosticsDeliveryTypeOption();

            deliveryTypeOption.Visible = nodeCountOption.IsVisibleAndHasValue();

            if (deliveryTypeOption.Visible)
            {
                var deliveryTypes = _serviceWrapper.GetDeliveryTypes().Select(d => $"NetworkManagementAndDiagnostics.{d}");
                SetAvailableValuesAndSelectValue(deliveryTypeOption, deliveryTypes);
            }
        }
        #endregion // Implementation of TriggeredAction

        #region Private fields
        private
            readonly ServiceWrapper
            _serviceWrapper;
        #endregion // Private fields
    }
}
